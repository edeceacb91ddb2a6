/*
 * Mirrors a nested update payload using lowercase member names. data holds an id, a type, a meta
 * block of totals, and relationships that point at one attachment by type and id.
 */
namespace Supervisor100.Models.SyncTaskModels
{
    public class SynchroUpdateModel
    {
        public SynchroUpdateData data { get; set; }

    }
    public class SynchroUpdateData
    {
        public string id { get; set; }
        public string type { get; set; }
        public SynchroUpdateMeta meta { get; set; }
        public SynchroUpdateRelationships relationships { get; set; }
    }

    /// <summary>
    /// Unlike SyncSummary's nullable totals, these counts are plain ints, so a total that is never
    /// set holds 0 instead of being absent.
    /// </summary>
    public class SynchroUpdateMeta
    {
        public int totalInvoices { get; set; }
        public int totalPayments { get; set; }
        public int totalCompanies { get; set; }
        public int totalContacts { get; set; }
        public int totalGlAccounts { get; set; }
        public int totalGlAccountEntries { get; set; }
        public int totalCustomFields { get; set; }
    }

    public class SynchroUpdateRelationships
    {
        public SynchroUpdateAttachment attachment { get; set; }
    }

    public class SynchroUpdateAttachment
    {
        public SynchroUpdateAttachmentData data { get; set; }
    }

    public class SynchroUpdateAttachmentData
    {
        public string type { get; set; }
        public string id { get; set; }
    }
}
