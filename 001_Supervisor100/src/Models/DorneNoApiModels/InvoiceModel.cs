/*
 * Flat invoice record in which every field is nullable, so a value missing from its source stays
 * null instead of becoming zero or DateTime.MinValue.
 */
using Supervisor100.Enums;
using Supervisor100.Helpers;
using System;

namespace Supervisor100.Models.DorneNoApiModels
{
    public class InvoiceModel
    {
        public string? ErpKey { get; set; }
        public string? InvoiceTypeCode { get; set; }
        public decimal? TotalAmount { get; set; }
        public string? CurrencyCode { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public decimal? OutstandingBalanceAmount { get; set; }
        public string? SalesPersonName { get; set; }
        public decimal? SalesTaxAmount { get; set; }
        public string? PurchaseOrderCode { get; set; }
        public DateTime? PaymentDueDate { get; set; }
        public string? SalesPersonCode { get; set; }
        public decimal? DiscountAmount { get; set; }
        /// <summary>
        /// The three BaseCurrency amounts pair with TotalAmount, SalesTaxAmount and DiscountAmount.
        /// Each is its own nullable decimal, so one can be set without the other.
        /// </summary>
        public decimal? BaseCurrencyTotalAmount { get; set; }
        public decimal? BaseCurrencySalesTaxAmount { get; set; }
        public decimal? BaseCurrencyDiscountAmount { get; set; }




    }

}
