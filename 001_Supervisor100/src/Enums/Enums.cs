namespace Supervisor100.Enums
{
    /// <summary>
    /// Kind of sign-in service whose tokens are asked for.
    /// </summary>
    public enum SolviVanType
    {
        User
    }

    /// <summary>
    /// How a web call is authorized.
    /// </summary>
    public enum AuthorizationType
    {
        User
    }

    /// <summary>
    /// Sending status of the invoices in the task queue.
    /// </summary>
    public enum InvoiceSendingStatus
    {
    }

    /// <summary>
    /// Domain (sales or purchases) of an invoice.
    /// </summary>
    public enum InvoiceDomaine
    {
    }

    /// <summary>
    /// Status of an invoice in the accounting database.
    /// </summary>
    public enum Sage100InvoiceStatus
    {
        InvoiceError
    }

    /// <summary>
    /// E-reporting flow of a calendar.
    /// </summary>
    public enum Sage100EReportingCalendarType
    {
        Flow10Transactions,
        Flow10TransactionsPurchases,
        Flow10Payments
    }

    /// <summary>
    /// Period of an e-reporting calendar.
    /// </summary>
    public enum Sage100EReportingCalendarFrequence
    {
        Decade,
        Mensuel,
        Bimestriel
    }

    /// <summary>
    /// Legal deadline of an e-reporting calendar.
    /// </summary>
    public enum Sage100EReportingCalendarLimiteLegale
    {
        DixJoursApresFinPeriode,
        LeDixMoisSuivant,
        LeTrenteMoisSuivant
    }

    public enum EReportingSubmissionStatus
    {
        Created,
        InProgress,
        Completed,
        Failed
    }

    public enum EReportingTriggerType
    {
        Manual,
        Automatic
    }

    public enum EReportingProcessingStage
    {
        ReceivedByTaxService,
        ValidatingByIntermediary,
        TransmittedToTaxAuthority,
        ReceivedByTaxAuthority,
        ValidatedByTaxAuthority
    }

    /// <summary>
    /// E-reporting status of a transaction document.
    /// </summary>
    public enum EReportingTransactionDocumentStatus
    {
    }

    /// <summary>
    /// E-reporting status of a payment document.
    /// </summary>
    public enum EReportingPaymentDocumentStatus
    {
    }

    /// <summary>
    /// What a sync does with a matched record.
    /// </summary>
    public enum MatchAction
    {
    }

    /// <summary>
    /// Kind of synchronisation a sending document comes from.
    /// </summary>
    public enum ApplSynchroType
    {
    }

    /// <summary>
    /// Kind of attachment of a received invoice.
    /// </summary>
    public enum AttachmentInvoiceType
    {
    }

    /// <summary>
    /// Kind of sync task.
    /// </summary>
    public enum SyncType
    {
        Partial
    }

    /// <summary>
    /// Kind of error reported by a sync task.
    /// </summary>
    public enum SyncTaskErrorType
    {
    }
}
