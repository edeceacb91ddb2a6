using Supervisor100.Models.DorneNoModels;
using System;

namespace Supervisor100.Models.Sage100Models
{
    /// <summary>
    /// Sending model with the PDF and UBL inline as base64; either may be null.
    /// </summary>
    public class Sage100SendingDocumentModel : ParametersGlobalModel
    {
        public SendingDocumentsDocument? document { get; set; }
        public string? companyErpKey { get; set; }
        public string? customerErpKey { get; set; }
        public Pdf? pdf { get; set; }
        public Ubl? ubl { get; set; }
    }

    /// <summary>
    /// type reads 0 when absent.
    /// </summary>
    public class SendingDocumentsDocument
    {
        /// <summary>
        /// Identifier unique of the document.
        /// </summary>
        public string? name { get; set; }

        /// <summary>
        /// Type of the document.
        /// </summary>
        public int type { get; set; }
    }

    /// <summary>
    /// Base64 content; decode before writing the file.
    /// </summary>
    public class Pdf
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
    /// Same shape as Pdf, kept as its own type.
    /// </summary>
    public class Ubl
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
