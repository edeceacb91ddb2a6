/*
 * Included sync-task item holding id and type plus Attributes.Report.Invoice, a chain in which
 * every level is nullable, so readers must null-check each step.
 */
namespace Supervisor100.Models.DorneNoModels
{
    public class SNSyncTaskResponseIncludedInvoiceModel
    {
        public SNSyncTaskInvoiceAttributes? Attributes { get; set; }
		public string? id { get; set; }
		public string? type { get; set; }
	}
    public class SNSyncTaskInvoiceAttributes
    {
        public SNSyncTaskInvoiceReport? Report { get; set; }
    }
    public class SNSyncTaskInvoiceReport
    {
        public SNSyncTaskInvoiceInvoice? Invoice { get; set; }
    }
}
