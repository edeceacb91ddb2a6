/*
 * Received-document file entry: name, format and download URL, all nullable strings.
 */
namespace Supervisor100.Models.ReceivingDocumentModels
{
    public class ReceivingDocumentGetDocDocument
    {
        public string? downloadUrl { get; set; }
        public string? format { get; set; }
        public string? name { get; set; }
    }
}
