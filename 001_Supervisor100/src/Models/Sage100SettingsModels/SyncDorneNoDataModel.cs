/*
 * Sync bookkeeping: one overall last sync time plus per-area times for company, invoice, contact,
 * currency, payment and metadata, all nullable.
 */
using Supervisor100.Enums;
using Supervisor100.Helpers;
using System;

namespace Supervisor100.Models.Sage100SettingsModels
{
    public class SyncDorneNoDataModel
	{
		public DateTime? LastDateSync { get; set; }          
		/// <summary>
		/// HashCompany, LastCurrencySync and LastIntegrationMode are strings kept beside the
		/// timestamps, stored as given with no parsing here.
		/// </summary>
		public string? HashCompany { get; set; }
		public DateTime? LastDateSyncCompany { get; set; }
		public DateTime? DateCreateCompany { get; set; }
		public DateTime? LastDateSyncInvoice { get; set; }
		public DateTime? LastDateSyncContact { get; set; }
		public DateTime? LastDateSyncCurrency { get; set; }
		public DateTime? LastDateSyncPayment { get; set; }
		public string? LastCurrencySync { get; set; }
        public DateTime? LastDateSyncMetadata { get; set; }
		public string? LastIntegrationMode { get; set; }
				
    }
}
