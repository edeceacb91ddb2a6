using System;

namespace Supervisor100.Models.Sage100Models
{
    /// <summary>
    /// Sending command carrying the PDF inline as base64, so its size grows by about a third over
    /// the raw file.
    /// </summary>
    public class Sage100SendingDocumentFacturXCommand : ParametersGlobalModel
	{
		public Sage100SendingDocumentFacturXCommandDocument? document { get; set; }
		public Sage100SendingDocumentFacturXCommandPdf? pdf { get; set; }
	}

	/// <summary>
	/// type is an int and reads 0 when absent.
	/// </summary>
	public class Sage100SendingDocumentFacturXCommandDocument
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

	public class Sage100SendingDocumentFacturXCommandPdf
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
