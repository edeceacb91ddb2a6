namespace Supervisor100.Models.ReceivingDocumentModels
{
    /// <summary>
    /// Answer of the network to a received document request.
    /// </summary>
    public class ReceivingDocumentGetDocResponse
    {
    }
}
