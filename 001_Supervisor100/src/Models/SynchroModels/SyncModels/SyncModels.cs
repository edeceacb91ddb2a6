/*
 * Groups three sync holders: the keys and flags of an invoice status, the settings for one sync
 * run (database, SyncType, file path, summary and a wait limit), and a set of zip models, one per
 * data kind, with a record total, a finish flag and a folder path.
 */
using Supervisor100.Enums;
using Supervisor100.Models.SyncTaskModels;
using Supervisor100.Models.SyncModels.ZipFiles;
using Supervisor100.Models.SynchroModels.ZipFiles;

namespace Supervisor100.Models.SynchroModels.SyncModels
{
    public class SyncInvoiceStatusModel
    {
        public string? ErpKey { get; set; }
        public string? CompanyErpKey { get; set; }
        public string? CustomerErpKey { get; set; }
        public Guid? NetworkId { get; set; }
        public bool? IsEInvoice { get; set; }
        public bool? SendImmediately { get; set; }
        public Guid? WorkflowStatusId { get; set; }
    }

    public class SyncProcessModel
    {
        public string? Database { get; set; }
        public SyncType SynchroType { get; set; }
        public string? FileSyncPath { get; set; }
        public SyncSummary? SyncSummary { get; set; }
        /// <summary>
        /// MaxWait is a plain int whose unit this code does not state, and it reads 0 when unset.
        /// </summary>
        public int MaxWait { get; set; }
    }

    public class SyncZipFilesModel
    {
        public CompanyZipModel? CompanyModel { get; set; }
        public InvoiceZipModel?  InvoiceModel { get; set; }
        public ContactZipModel? ContactModel { get; set; }
        public BaseCurrencyZipModel? BaseCurrencyModel { get; set; }
        public PaymentZipModel? PaymentModel { get; set; }
        public MetadataZipModel? MetadataModel { get; set; }
        public int TotalRecords { get; set; }
        /// <summary>
        /// Finished is set to false explicitly, while each zip model reference starts null until it
        /// is assigned.
        /// </summary>
        public bool Finished { get; set; } = false;
        public string? FolderZipPath { get; set; }
    }
}
