/*
 * Defines two invoice sync holders: one carrying only a base currency code, and a short invoice
 * record built on UpdateSyncModel with keys, flags, workflow status fields and balances.
 */
namespace Supervisor100.Models.DorneNoModels
{
    public class BaseCurrencySyncModel
    {
        public string BaseCurrencyCode { get; set; } = default!;
    }

    public class InvoiceSyncShortModel : UpdateSyncModel
    {
        public string ErpKey { get; set; } = default!;
        /// <summary>
        /// Giving a nullable string the value default! leaves it null, and the same holds for every
        /// nullable member set up this way.
        /// </summary>
        public string? CompanyErpKey { get; set; } = default!;
        public string? CustomerErpKey { get; set; } = default!;
        public bool? iseInvoice { get; set; }
        public bool? sendImmediately { get; set; }
        public string? InvoiceTypeCode { get; set; } = default!;
        public Guid? NetworkId { get; set; } = default!;
        public Guid? WorkflowStatusId { get; set; } = default!; 
        public string? WorkflowStatusReasonCode { get; set; } = default!; 
        public string? WorkflowStatusNotes { get; set; } = default!; 
        public string? WorkflowStatusCode { get; set; } = default!; 
        /// <summary>
        /// Both balance amounts are non-nullable doubles, so an unset value reads as 0 rather than
        /// null.
        /// </summary>
        public double OutstandingBalanceAmount { get; set; }
        public double BaseCurrencyOutstandingBalanceAmount { get; set; }
        public string? InvoiceStatusCode { get; set; } = default!;
        public string? AccessPoint { get; set; } = default!;
        public string? WorkflowStatusPayload { get; set; } = default!; 
        
    }
}
