/*
 * Notification command for a received document. It holds invoice header data, UBL and PDF file
 * references given by name, stream id and type, and attachment references. File content is not
 * held here, only identifiers. ReceivedDocumentInfo pairs one command with the time it was
 * created.
 */
using Supervisor100.Enums;
using Supervisor100.Models.Sage100Models;
using System;

namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class ReceivedDocumentsNotifCommand : ParametersGlobalModel
    {
        public ReceivedDocumentsDocument? Document { get; set; }
        public ReceivedDocumentsFileStream? Ubl { get; set; }
        public ReceivedDocumentsFileStream? Pdf { get; set; }
        public ReceivedDocumentsAttachment[]? Attachments { get; set; }
    }
    public class ReceivedDocumentInfo
    {
        public ReceivedDocumentsNotifCommand? Command { get; set; }
        /// <summary>
        /// This is non-nullable, so it defaults to DateTime.MinValue when not set.
        /// </summary>
        public DateTime DateCreated { get; set; }
    }

    public class ReceivedDocumentsDocument
    {
        public string? CompanyErpKey { get; set; }
        public string? CustomerErpKey { get; set; }
        public string? VendorErpKey { get; set; }
        public string? InvoiceId { get; set; }
        public string? InvoiceType { get; set; }
        public string? CurrencyCode { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? Created { get; set; }
        public bool? IsDraft { get; set; }
        public bool? OnHold { get; set; }
        /// <summary>
        /// Amounts here mix double and float. Widening float to double is implicit, but the reverse
        /// needs a cast.
        /// </summary>
        public double? TotalAmount { get; set; }
        public double? DiscountAmount { get; set; }
        public double? OutstandingBalanceAmount { get; set; }
        public DateTime? PaymentDueDate { get; set; }
        public string? PurchaseOrderCode { get; set; }
        public string? ReferenceCode { get; set; }
        public string? SalesPersonCode { get; set; }
        public double? SalesTaxAmount { get; set; }
        public string? eInvoiceStatus { get; set; }
        /// <summary>
        /// Sage100Status is a nullable int held beside the eInvoiceStatus and EInvoiceStatusId
        /// strings, so the forms are stored independently.
        /// </summary>
        public int? Sage100Status { get; set; }
        public string? Sage100PreferedApplication { get; set; }
        public string? EInvoiceStatusId { get; set; }
        public float? ShippingAmount { get; set; }
        public float? BaseCurrencyShippingAmount { get; set; }
        public float? NetAmount { get; set; }
        public float? BaseCurrencyNetAmount { get; set; }
    }

    public class ReceivedDocumentsFileStream
    {
        public string? Name { get; set; }
        public string? StreamId { get; set; }
        /// <summary>
        /// This is a non-nullable enum, so an unset Type is the AttachmentInvoiceType member whose
        /// value is zero.
        /// </summary>
        public AttachmentInvoiceType Type { get; set; }
    }
    public class ReceivedDocumentsAttachment
    {
        public string? name { get; set; }
        public string? streamId { get; set; }
    }
}
