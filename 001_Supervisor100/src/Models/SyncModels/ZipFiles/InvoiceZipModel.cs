/*
 * Groups invoice and attachment paths with the attachment models and integer task-queue invoice
 * orders; both lists start null and must be assigned before items are added.
 */
using System.Collections.Generic;
using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.SyncModels.ZipFiles
{
    public class InvoiceZipModel
    {
        public string InvoicePath { get; set; }
        public string AttachmentPath { get; set; }
        public List<SyncSendingDoc100AttachmentModel> Attachments { get; set; }
        public List<int> TaskQueueInvoiceOrders { get; set; }
    }
}
