/*
 * Shapes a document send request from a type and subtype, the main document given by format and
 * name, a human-readable document name, attachment names and target connections, on top of the
 * members inherited from ParametersGlobalModel. SendingDocumentStatusModel pairs a uuid with a
 * status string on the same base.
 */
using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.SendingDocumentModels
{
    public class SendingDocumentPostModel : ParametersGlobalModel
    {
        public string type { get; set; } = default!;
        public string subtype { get; set; } = default!;
        public DocumentPostModel document { get; set; } = default!;
        public string humanReadableDocument { get; set; } = default!;
        /// <summary>
        /// Both arrays start as null through default!, so reading Length before assigning them
        /// throws.
        /// </summary>
        public Attachment[] attachments { get; set; } = default!;
        public Connection[] connections { get; set; } = default!;
    }

    public class DocumentPostModel
    {
        public string format { get; set; } = default!;
        public string name { get; set; } = default!;
    }
    
    public class Attachment
    {
        public string name { get; set; } = default!;
    }
    
    public class Connection
    {
        public string id { get; set; } = default!;
        public string provider { get; set; } = default!;
    }

    public class SendingDocumentStatusModel : ParametersGlobalModel
    {
        public string uuid { get; set; } = default!;
        public string status { get; set; } = default!;
    }
}
