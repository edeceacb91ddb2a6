/*
 * Received-invoice record that links an invoice to company, customer, vendor and department keys.
 * It holds the invoice's amounts, dates, e-invoice status and draft and hold flags. Every member
 * is nullable, so a consumer must check each field before use.
 */
using System;

namespace Supervisor100.Models.DorneNoModels
{
    public class SNReceivingInvoiceModel
    {
		public string? ErpKey { get; set; }
		public string? CompanyErpKey { get; set; }
		public string? CustomerErpKey { get; set; }
		public string? VendorErpKey { get; set; }
		public string? InvoiceId { get; set; }
		public string? InvoiceReferenceCode { get; set; }
		/// <summary>
		/// SendImmediately is held as a string, while IsEInvoice, IsDraft and OnHold are nullable
		/// booleans, so nothing here parses its value.
		/// </summary>
		public string? SendImmediately { get; set; }
		public bool? IsEInvoice { get; set; }
		public string? InvoiceType { get; set; }
		public string? CustomerId { get; set; }
		/// <summary>
		/// Amounts here are single-precision float, unlike the decimal amounts of InvoiceModel, so
		/// copying between the two needs an explicit cast either way.
		/// </summary>
		public float? TotalAmount { get; set; }
		public string? CurrencyCode { get; set; }
		public DateTime? invoiceDate { get; set; }
		public DateTime? Created { get; set; }
		public bool? IsDraft { get; set; }
		public bool? OnHold { get; set; }
		public string? DepartmentErpKey { get; set; }
		public string? Description { get; set; }
		public float? DiscountAmount { get; set; }
		public float? OutstandingBalanceAmount { get; set; }
		public DateTime? PaymentDueDate { get; set; }
		public string? PaymentPriority { get; set; }
		public string? PurchaseOrderCode { get; set; }
		public string? ReferenceCode { get; set; }
		public string? SalesPersonCode { get; set; }
		public float? SalesTaxAmount { get; set; }
		public string? TermName { get; set; }
		public string? EInvoiceStatus { get; set; }
		public string? EInvoiceStatusId { get; set; }
		public DateTime? ErpCreated { get; set; }
		public float? ShippingAmount { get; set; }
		public float? BaseCurrencyShippingAmount { get; set; }
		public float? NetAmount { get; set; }
		public float? BaseCurrencyNetAmount { get; set; }
	}
}
