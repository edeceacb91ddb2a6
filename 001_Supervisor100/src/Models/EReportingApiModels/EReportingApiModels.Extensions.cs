/*
 * Turns status, trigger, processing-stage and reporting-type strings read from the e-reporting API
 * into nullable enum values. Each mapper has a single static FromApiString that compares the text
 * without regard to case. It returns null both for a null input and for any text it does not know,
 * so callers cannot tell a missing value from an unrecognised one. The reporting-type mapper takes
 * its strings from ReportingScheduleModel.ReportingTypes, which is also the target of
 * EReportingCalendarTypeMapper.ToApiString.
 */
using Supervisor100.Enums;

namespace Supervisor100.Models.EReportingApiModels;

/// <summary>
/// Extension methods for EReportingApiModels enums.
/// </summary>
public static class EReportingSubmissionStatusMapper
{
    /// <summary>
    /// Tests each known name in turn with OrdinalIgnoreCase, so "inprogress" gives InProgress,
    /// while "Pending" or an empty string falls to the default arm and gives null.
    /// </summary>
    public static EReportingSubmissionStatus? FromApiString(string? status)
    {
        return status switch
        {
            null => null,
            _ when status.Equals("Created", StringComparison.OrdinalIgnoreCase) => EReportingSubmissionStatus.Created,
            _ when status.Equals("InProgress", StringComparison.OrdinalIgnoreCase) => EReportingSubmissionStatus.InProgress,
            _ when status.Equals("Completed", StringComparison.OrdinalIgnoreCase) => EReportingSubmissionStatus.Completed,
            _ when status.Equals("Failed", StringComparison.OrdinalIgnoreCase) => EReportingSubmissionStatus.Failed,
            _ => null
        };
    }
}

public static class EReportingTriggerTypeMapper
{
    /// <summary>
    /// Accepts only "manual" and "automatic" in any casing; any other value, including null, yields
    /// null.
    /// </summary>
    public static EReportingTriggerType? FromApiString(string? triggerType)
    {
        return triggerType switch
        {
            null => null,
            _ when triggerType.Equals("manual", StringComparison.OrdinalIgnoreCase) => EReportingTriggerType.Manual,
            _ when triggerType.Equals("automatic", StringComparison.OrdinalIgnoreCase) => EReportingTriggerType.Automatic,
            _ => null
        };
    }
}

public static class EReportingProcessingStageMapper
{
    /// <summary>
    /// Stage names arrive in upper snake case, but because the comparison ignores case,
    /// "received_by_tax_service" maps to ReceivedByTaxService as well.
    /// </summary>
    public static EReportingProcessingStage? FromApiString(string? stage)
    {
        return stage switch
        {
            null => null,
            _ when stage.Equals("RECEIVED_BY_TAX_SERVICE", StringComparison.OrdinalIgnoreCase) => EReportingProcessingStage.ReceivedByTaxService,
            _ when stage.Equals("VALIDATING_BY_INTERMEDIARY", StringComparison.OrdinalIgnoreCase) => EReportingProcessingStage.ValidatingByIntermediary,
            _ when stage.Equals("TRANSMITTED_TO_TAX_AUTHORITY", StringComparison.OrdinalIgnoreCase) => EReportingProcessingStage.TransmittedToTaxAuthority,
            _ when stage.Equals("RECEIVED_BY_TAX_AUTHORITY", StringComparison.OrdinalIgnoreCase) => EReportingProcessingStage.ReceivedByTaxAuthority,
            _ when stage.Equals("VALIDATED_BY_TAX_AUTHORITY", StringComparison.OrdinalIgnoreCase) => EReportingProcessingStage.ValidatedByTaxAuthority,
            _ => null
        };
    }
}

public static class EReportingReportingTypeMapper
{
    /// <summary>
    /// Reverses EReportingCalendarTypeMapper.ToApiString. The sales string maps to
    /// Flow10Transactions, not to a member named for sales, so all three calendar types survive a
    /// round trip through the API string.
    /// </summary>
    public static Sage100EReportingCalendarType? FromApiString(string? reportingType)
    {
        return reportingType switch
        {
            null => null,
            _ when reportingType.Equals(ReportingScheduleModel.ReportingTypes.Flow10TransactionsSales, StringComparison.OrdinalIgnoreCase) => Sage100EReportingCalendarType.Flow10Transactions,
            _ when reportingType.Equals(ReportingScheduleModel.ReportingTypes.Flow10TransactionsPurchases, StringComparison.OrdinalIgnoreCase) => Sage100EReportingCalendarType.Flow10TransactionsPurchases,
            _ when reportingType.Equals(ReportingScheduleModel.ReportingTypes.Flow10Payments, StringComparison.OrdinalIgnoreCase) => Sage100EReportingCalendarType.Flow10Payments,
            _ => null
        };
    }
}
