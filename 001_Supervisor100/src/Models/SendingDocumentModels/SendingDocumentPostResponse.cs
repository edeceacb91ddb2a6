/*
 * Holds the parts of a document post response: the main document, the human-readable document and
 * one attachment, each with a name and an upload URL, and the main document also with its format.
 */
namespace Supervisor100.Models.SendingDocumentModels
{
    public class DocumentPostResponse
    {
        public string uploadUrl { get; set; } = default!;
        public string format { get; set; } = default!;
        public string name { get; set; } = default!;
    }
    public class Humanreadabledocument
    {
        public string uploadUrl { get; set; } = default!;
        public string name { get; set; } = default!;
    }
    public class AttachmentPostResponse
    {
        public string uploadUrl { get; set; } = default!;
        public string name { get; set; } = default!;
    }
}
