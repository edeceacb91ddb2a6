namespace Supervisor100.Models.SendingDocumentModels
{
    /// <summary>
    /// Answer of the network to a document post.
    /// </summary>
    public class SendDocumentPostResponse
    {
    }

    /// <summary>
    /// Answer of the network to a Factur-X document post.
    /// </summary>
    public class SendDocumentFacturXPostResponse
    {
    }
}
