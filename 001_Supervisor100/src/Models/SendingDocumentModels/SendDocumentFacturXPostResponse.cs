/*
 * Holds the document part of a FacturX post response, with its upload URL, format and name, and a
 * connection given by id and provider.
 */
namespace Supervisor100.Models.SendingDocumentModels
{
    public class SendDocumentFacturXPostResponseDocument
    {
        public string uploadUrl { get; set; } = default!;
        public string format { get; set; } = default!;
        public string name { get; set; } = default!;
    }

    public class SendDocumentFacturXPostResponseConnection
    {
        public string id { get; set; } = default!;
        public string provider { get; set; } = default!;
    }
}
