/*
 * Holds a calendar's settings and converts them into reporting-schedule values.
 * EReportingCalendarTypeMapper gives the ReportingType string, and
 * EReportingCalendarFrequenceMapper gives the PeriodType and CustomPeriods pair.
 * EReportingCalendarLimiteLegaleMapper gives DeadlineDays. Unlike the FromApiString mappers, these
 * throw ArgumentOutOfRangeException for any enum value they do not list, so a new enum member must
 * be added to its mapper before it can be converted. The period-type strings are written as
 * literals that equal the ReportingScheduleModel.PeriodTypes constants.
 */
using Supervisor100.Enums;

namespace Supervisor100.Models.EReportingApiModels;

public class Sage100EReportingCalendarModel
{
    public Guid? CurCalendar { get; set; }
    public Guid? PrevCalendar { get; set; }
    /// <summary>
    /// Converted by EReportingCalendarFrequenceMapper.Map; Decade gives "custom" with three ten-day
    /// ranges, and Mensuel and Bimestriel give "monthly" and "bimonthly" with no custom periods.
    /// </summary>
    public Sage100EReportingCalendarFrequence? Frequence { get; set; }
    public DateTime? StartDate { get; set; }
    /// <summary>
    /// No mapper in this file converts DelaiAvTrans.
    /// </summary>
    public short? DelaiAvTrans { get; set; }
    /// <summary>
    /// Converted by EReportingCalendarLimiteLegaleMapper; both ten-day variants give 10 deadline
    /// days, and LeTrenteMoisSuivant gives 30.
    /// </summary>
    public Sage100EReportingCalendarLimiteLegale? LimiteLegale { get; set; }
}

/// <summary>
/// Maps <see cref="Sage100EReportingCalendarType"/> to API ReportingType strings.
/// </summary>
public static class EReportingCalendarTypeMapper
{
    /// <summary>
    /// Flow10Transactions maps to the sales reporting string; an undefined enum value, such as one
    /// cast from an integer, throws.
    /// </summary>
    public static string ToApiString(Sage100EReportingCalendarType calendarType) => calendarType switch
    {
        Sage100EReportingCalendarType.Flow10Transactions => ReportingScheduleModel.ReportingTypes.Flow10TransactionsSales,
        Sage100EReportingCalendarType.Flow10TransactionsPurchases => ReportingScheduleModel.ReportingTypes.Flow10TransactionsPurchases,
        Sage100EReportingCalendarType.Flow10Payments => ReportingScheduleModel.ReportingTypes.Flow10Payments,
        _ => throw new ArgumentOutOfRangeException(nameof(calendarType), $"Unknown EReportingCalendarType: {calendarType}")
    };
}

/// <summary>
/// Maps <see cref="Sage100EReportingCalendarFrequence"/> to (PeriodType, CustomPeriods) pairs.
/// </summary>
public static class EReportingCalendarFrequenceMapper
{
    /// <summary>
    /// decade → (custom, ["1-10","11-20","21-end"]),
    /// mensuel → (monthly, null),
    /// bimestriel → (bimonthly, null).
    /// </summary>
    public static (string periodType, List<string>? customPeriods) Map(Sage100EReportingCalendarFrequence frequence) => frequence switch
    {
        Sage100EReportingCalendarFrequence.Decade => ("custom", new List<string> { "1-10", "11-20", "21-end" }),
        Sage100EReportingCalendarFrequence.Mensuel => ("monthly", null),
        Sage100EReportingCalendarFrequence.Bimestriel => ("bimonthly", null),
        _ => throw new ArgumentOutOfRangeException(nameof(frequence), $"Unknown Frequence: {frequence}")
    };
}

/// <summary>
/// Maps <see cref="Sage100EReportingCalendarLimiteLegale"/> to DeadlineDays.
/// </summary>
public static class EReportingCalendarLimiteLegaleMapper
{
    /// <summary>
    /// DixJoursApresFinPeriode → 10,
    /// LeDixMoisSuivant → 10,
    /// LeTrenteMoisSuivant → 30.
    /// </summary>
    public static int ToDeadlineDays(Sage100EReportingCalendarLimiteLegale limiteLegale) => limiteLegale switch
    {
        Sage100EReportingCalendarLimiteLegale.DixJoursApresFinPeriode => 10,
        Sage100EReportingCalendarLimiteLegale.LeDixMoisSuivant => 10,
        Sage100EReportingCalendarLimiteLegale.LeTrenteMoisSuivant => 30,
        _ => throw new ArgumentOutOfRangeException(nameof(limiteLegale), $"Unknown LimiteLegale: {limiteLegale}")
    };
}
