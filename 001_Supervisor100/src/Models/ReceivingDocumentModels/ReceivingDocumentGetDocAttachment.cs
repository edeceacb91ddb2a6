/*
 * Received-document attachment: its file name and download URL.
 */
namespace Supervisor100.Models.ReceivingDocumentModels
{
    public class ReceivingDocumentGetDocAttachment
    {
        public string? downloadUrl { get; set; }
        public string? name { get; set; }
    }
}
