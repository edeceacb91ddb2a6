/*
 * Status-change record for an invoice: a typed Id with ModifiedAt, and Attributes holding the
 * ErpKey and e-invoice flag. Under Attributes, Updates lists changes to workflow status, reason
 * code and notes, each as an old and new pair. Any level below the root may be null.
 */
using System;

namespace Supervisor100.Models.DorneNoModels
{
    public class SNReceivingStatusInvoiceModel
    {
        public string? Type { get; set; }
        public SNReceivingStatusInvoiceAttributes? Attributes { get; set; }
        public string? Id { get; set; }
        /// <summary>
        /// This is non-nullable, so when the payload omits it the value stays DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime ModifiedAt { get; set; }

    }
    public class SNReceivingStatusInvoiceAttributes
    {
        public bool IsEInvoice { get; set; }
        public string? ErpKey { get; set; }
        public SNReceivingStatusInvoiceUpdates? Updates { get; set; }
    }
    public class SNReceivingStatusInvoiceUpdates
    {
        public SNReceivingStatusInvoiceWorkflowstatusid? WorkflowStatusId { get; set; }
        public SNReceivingStatusInvoiceWorkflowstatusreasoncode? workflowStatusReasonCode { get; set; }
        public SNReceivingStatusInvoiceWorkflowstatusnotes? workflowStatusNotes { get; set; }
    }
    public class SNReceivingStatusInvoiceWorkflowstatusid
    {
        public string? Old { get; set; }
        /// <summary>
        /// Binds the JSON key "new" to this property, since new is a C# keyword. The same old and
        /// new shape repeats in the reason code and notes classes below.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("new")]
        public string? New { get; set; }
    }
    public class SNReceivingStatusInvoiceWorkflowstatusreasoncode
    {
        public string? Old { get; set; }
        [Newtonsoft.Json.JsonProperty("new")]
        public string? New { get; set; }
    }
    public class SNReceivingStatusInvoiceWorkflowstatusnotes
    {
        public string? Old { get; set; }
        [Newtonsoft.Json.JsonProperty("new")]
        public string? New { get; set; }
    }
}
