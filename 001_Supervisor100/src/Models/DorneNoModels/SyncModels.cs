namespace Supervisor100.Models.DorneNoModels
{
    /// <summary>
    /// A company (third party) sent in a sync.
    /// </summary>
    public class CompanySyncModel
    {
    }

    /// <summary>
    /// A contact sent in a sync.
    /// </summary>
    public class ContactSyncModel
    {
    }

    /// <summary>
    /// A payment applied to an invoice, sent in a sync.
    /// </summary>
    public class SNPaymentAppliedModel
    {
    }

    /// <summary>
    /// Invoice reported in a sync task response.
    /// </summary>
    public class SNSyncTaskInvoiceInvoice
    {
    }
}
