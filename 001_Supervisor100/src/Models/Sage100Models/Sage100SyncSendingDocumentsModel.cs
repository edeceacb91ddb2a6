/*
 * Batch of documents to sync for sending. Each entry carries a Document descriptor, company and
 * customer keys, and optional PDF and UBL payloads that reuse the Pdf and Ubl classes. Each entry
 * also holds send flags, a synchro type and an access point. A separate wrapper pairs one entry
 * with its attachment models.
 */
using Supervisor100.Enums;
using Supervisor100.Helpers;
using Supervisor100.Models.DorneNoModels;
using System;

namespace Supervisor100.Models.Sage100Models
{
    public class Sage100SyncSendingDocumentsModel : ParametersGlobalModel
    {
        /// <summary>
        /// This is a public field rather than a property. Json.NET still serializes public fields
        /// by default, but tools that read only properties skip it.
        /// </summary>
        public Sage100SyncSendingDocument[]? documents;
	}
	public class SyncSendingDoc100AttachmentModel
	{
		public Sage100SyncSendingDocument? SendingDocument { get; set; }
		public AttachmentModelSync[]? AttachmentModels { get; set; }
	}


	public class Sage100SyncSendingDocument
    {
        public Document? document { get; set; }
        public string? companyErpKey { get; set; }
        public string? customerErpKey { get; set; }

        public Pdf? pdf { get; set; }
        public Ubl? ubl { get; set; }
        public int? fromNotifOrder { get; set; }
		/// <summary>
		/// These booleans and applSynchroType are non-nullable, so an unset value reads as false or
		/// the enum's zero member.
		/// </summary>
		public bool sendImmediately { get; set; }
		public bool iseInvoice { get; set; }
		public ApplSynchroType applSynchroType { get; set; }
		public string? accessPoint { get; set; }
    }

    public class Document
    {
        public string? erpKey { get; set; }
        public string? name { get; set; }
        public int type { get; set; }
        public int provenance { get; set; }
        public Guid? networkId { get; set; }
        public string? status { get; set; }
        public string? statusCode { get; set; }
        public string? statusReasonCode { get; set; }
        public string? statusNotes { get; set; }
        public string? invoiceType { get; set; }
        /// <summary>
        /// Both balances are non-nullable doubles, so a missing amount reads as 0 and cannot be
        /// told apart from a real zero.
        /// </summary>
        public double OutstandingBalanceAmount { get; set; }
        public double BaseCurrencyOutstandingBalanceAmount { get; set; }

        /// <summary>
        /// Json.NET handles this string through RawJsonStringConverter instead of its default
        /// string handling.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(RawJsonStringConverter))]
        public string? WorkflowStatusPayload { get; set; }


    }
}
