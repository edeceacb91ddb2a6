/*
 * Checks the static mappers that turn e-reporting API strings into enum values and Sage 100
 * calendar settings into API values. It also checks how a schedule model reads its lastRun field
 * from JSON. Each fact calls the mappers or Newtonsoft.Json directly, with no host and no shared
 * state.
 */
using Newtonsoft.Json;
using Supervisor100.Enums;
using Supervisor100.Models.EReportingApiModels;
using Xunit;

namespace Supervisor100.Tests;

public class EReportingMapperTests
{
    /// <summary>
    /// The string-to-enum mappers accept any letter case ("COMPLETED") and the snake_case spelling
    /// of a processing stage. They answer null rather than throw for null or for a value they do
    /// not know.
    /// </summary>
    [Fact]
    public void ApiStringsMapIgnoringCaseAndUnknownOnesGiveNull()
    {
        Assert.Equal(EReportingSubmissionStatus.Completed, EReportingSubmissionStatusMapper.FromApiString("COMPLETED"));
        Assert.Null(EReportingSubmissionStatusMapper.FromApiString("Paused"));
        Assert.Equal(EReportingTriggerType.Automatic, EReportingTriggerTypeMapper.FromApiString("Automatic"));
        Assert.Null(EReportingTriggerTypeMapper.FromApiString(null));
        Assert.Equal(EReportingProcessingStage.ValidatedByTaxAuthority, EReportingProcessingStageMapper.FromApiString("validated_by_tax_authority"));
        Assert.Null(EReportingProcessingStageMapper.FromApiString("ARCHIVED"));
        Assert.Null(EReportingReportingTypeMapper.FromApiString("Flow11"));
    }

    [Fact]
    public void CalendarMappersRoundTripAndThrowOnUnknownValues()
    {
        // Every calendar type must come back unchanged through ToApiString and then the
        // reporting-type mapper's FromApiString, so the two mappers have to agree on every
        // spelling.
        foreach (var calendarType in Enum.GetValues<Sage100EReportingCalendarType>())
            Assert.Equal(calendarType, EReportingReportingTypeMapper.FromApiString(EReportingCalendarTypeMapper.ToApiString(calendarType)));
        // Decade has no built-in period type: it maps to "custom" with three ranges, days 1-10,
        // 11-20 and 21 to month end. Bimestriel maps to "bimonthly" with a null custom list.
        var decade = EReportingCalendarFrequenceMapper.Map(Sage100EReportingCalendarFrequence.Decade);
        Assert.Equal("custom", decade.periodType);
        Assert.Equal(["1-10", "11-20", "21-end"], decade.customPeriods!);
        Assert.Equal(("bimonthly", (List<string>?)null), EReportingCalendarFrequenceMapper.Map(Sage100EReportingCalendarFrequence.Bimestriel));
        Assert.Equal(30, EReportingCalendarLimiteLegaleMapper.ToDeadlineDays(Sage100EReportingCalendarLimiteLegale.LeTrenteMoisSuivant));
        // A value outside the enum (42 cast in) throws ArgumentOutOfRangeException instead of
        // falling back to a default, unlike the string mappers above.
        Assert.Throws<ArgumentOutOfRangeException>(() => EReportingCalendarTypeMapper.ToApiString((Sage100EReportingCalendarType)42));
        Assert.Throws<ArgumentOutOfRangeException>(() => EReportingCalendarFrequenceMapper.Map((Sage100EReportingCalendarFrequence)42));
    }

    [Fact]
    public void LastRunIsReadFromATimestampOrAnObject()
    {
        // lastRun arrives either as a bare timestamp or as an object with status and startedAt. A
        // bare timestamp fills only CompletedAt and leaves Status null.
        var fromTimestamp = JsonConvert.DeserializeObject<ReportingScheduleModel>("{\"lastRun\":\"2026-11-30T10:15:00Z\"}")!.LastRun;
        var fromObject = JsonConvert.DeserializeObject<ReportingScheduleModel>("{\"lastRun\":{\"status\":\"completed\",\"startedAt\":\"2026-11-30T10:00:00Z\"}}")!.LastRun;

        Assert.Equal(new DateTime(2026, 11, 30, 10, 15, 0, DateTimeKind.Utc), fromTimestamp!.CompletedAt!.Value.ToUniversalTime());
        Assert.Null(fromTimestamp.Status);
        Assert.Equal("completed", fromObject!.Status);
        Assert.Equal(new DateTime(2026, 11, 30, 10, 0, 0, DateTimeKind.Utc), fromObject.StartedAt!.Value.ToUniversalTime());
        // A string that is not a date, or a plain number, yields a null LastRun rather than a
        // deserialization error.
        Assert.Null(JsonConvert.DeserializeObject<ReportingScheduleModel>("{\"lastRun\":\"not a date\"}")!.LastRun);
        Assert.Null(JsonConvert.DeserializeObject<ReportingScheduleModel>("{\"lastRun\":12}")!.LastRun);
    }
}
