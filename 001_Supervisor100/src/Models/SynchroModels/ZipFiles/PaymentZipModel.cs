/*
 * Holds three path strings, for payments, applied payments and invoices, and each stays null until
 * set.
 */
namespace Supervisor100.Models.SynchroModels.ZipFiles
{
    public class PaymentZipModel
    {
        public string PaymentPath { get; set; }
        public string PaymentAppliedPath { get; set; }
        public string InvoicePath { get; set; }
    }
}
