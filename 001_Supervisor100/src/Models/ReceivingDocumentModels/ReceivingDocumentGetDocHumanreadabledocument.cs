/*
 * Human-readable rendering of a received document: its name and download URL.
 */
namespace Supervisor100.Models.ReceivingDocumentModels
{
    public class ReceivingDocumentGetDocHumanreadabledocument
    {
        public string? name { get; set; }
        public string? downloadUrl { get; set; }
    }
}
