/*
 * Connection reference of a received document: its id and provider name, both strings.
 */
namespace Supervisor100.Models.ReceivingDocumentModels
{
    public class ReceivingDocumentGetDocConnection
    {
        public string? id { get; set; }
        public string? provider { get; set; }
    }
}
