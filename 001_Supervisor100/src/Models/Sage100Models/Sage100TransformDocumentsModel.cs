using System;

namespace Supervisor100.Models.Sage100Models
{
    /// <summary>
    /// Transform request; document, PDF and UBL are each optional.
    /// </summary>
    public class Sage100TransformDocumentsModel : ParametersGlobalModel
    {
        public TransformDocumentsDocument? document { get; set; }
        public TransformDocumentsPdf? pdf { get; set; }
        public TransformDocumentsUbl? ubl { get; set; }
    }

    /// <summary>
    /// Carries both the local name and the network documentId.
    /// </summary>
    public class TransformDocumentsDocument
    {
        /// <summary>
        /// Identifier unique of the document.
        /// </summary>
        public string? name { get; set; }

        /// <summary>
        /// Type of the document.
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// Identifier unique of the document.
        /// </summary>
        public string? documentId { get; set; }
    }

    /// <summary>
    /// Base64 PDF content.
    /// </summary>
    public class TransformDocumentsPdf
    {
        /// <summary>
        /// Base64 string of the document to send.
        /// </summary>
        public string? base64 { get; set; }

        /// <summary>
        /// Identifier unique of the document.
        /// </summary>
        public string? name { get; set; }
    }

    /// <summary>
    /// Base64 UBL content.
    /// </summary>
    public class TransformDocumentsUbl
    {
        /// <summary>
        /// Base64 string of the document to send.
        /// </summary>
        public string? base64 { get; set; }

        /// <summary>
        /// Identifier unique of the document.
        /// </summary>
        public string? name { get; set; }
    }
}
