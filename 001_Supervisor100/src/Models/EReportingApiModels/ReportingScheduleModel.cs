/*
 * Models a reporting schedule resource and the converter needed to read its last run. A schedule
 * combines a period type with optional custom periods and a reporting type, along with sender and
 * source identity, an access point, and submission delay and deadline days. It also records when
 * the schedule will next run and how its last run went. CreatedAt and UpdatedAt are not
 * serialized; they are computed on read from the JSON:API Meta block. The PeriodTypes and
 * ReportingTypes constants hold the strings that the calendar mappers produce and that
 * EReportingReportingTypeMapper reads back. LastRunConverter accepts lastRun either as a bare
 * timestamp or as an object, and always exposes it as an object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Supervisor100.Models.EReportingApiModels;

/// <summary>
/// Reporting schedule model.
/// </summary>
public class ReportingScheduleModel
{
    [JsonProperty("id")]
    public string? Id { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; } = "reporting-schedule";

    [JsonProperty("startDate")]
    public string? StartDate { get; set; }

    [JsonProperty("periodType")]
    public string? PeriodType { get; set; }

    /// <summary>
    /// Filled only for the custom period type, for example "1-10", "11-20", "21-end" when the
    /// calendar frequency is Decade; it is null for monthly and bimonthly.
    /// </summary>
    [JsonProperty("customPeriods")]
    public List<string>? CustomPeriods { get; set; }

    /// <summary>
    /// Holds one of ReportingTypes.All; EReportingReportingTypeMapper turns it back into a calendar
    /// type.
    /// </summary>
    [JsonProperty("reportingType")]
    public string? ReportingType { get; set; }

    [JsonProperty("sender")]
    public ReportingScheduleSenderModel? Sender { get; set; }

    [JsonProperty("source")]
    public ReportingScheduleSourceModel? Source { get; set; }

    [JsonProperty("accessPointId")]
    public string? AccessPointId { get; set; }

    [JsonProperty("submission")]
    public ReportingScheduleSubmissionModel? Submission { get; set; }

    [JsonProperty("nextRunAt")]
    public DateTime? NextRunAt { get; set; }

    /// <summary>
    /// Routed through LastRunConverter, so a bare timestamp in the JSON becomes an object with only
    /// CompletedAt set.
    /// </summary>
    [JsonProperty("lastRun")]
    [JsonConverter(typeof(LastRunConverter))]
    public ReportingScheduleLastRunModel? LastRun { get; set; }

    /// <summary>
    /// CreatedAt and UpdatedAt read "createdAt" and "updatedAt" from this block. Each gives null
    /// when Meta is null or lacks the key, and converting a present value that is not a date
    /// throws.
    /// </summary>
    public JsonApiSerializer.JsonApi.Meta? Meta { get; set; }

    /// <summary>
    /// Creation timestamp extracted from meta.
    /// </summary>
    [JsonIgnore]
    public DateTime? CreatedAt => this.Meta?.TryGetValue("createdAt", out var timestampToken) == true
        ? timestampToken?.ToObject<DateTime>()
        : null;

    /// <summary>
    /// Last update timestamp extracted from meta.
    /// </summary>
    [JsonIgnore]
    public DateTime? UpdatedAt => this.Meta?.TryGetValue("updatedAt", out var timestampToken) == true
        ? timestampToken?.ToObject<DateTime>()
        : null;

    /// <summary>
    /// Valid period types for reporting schedules.
    /// </summary>
    public static class PeriodTypes
    {
        public const string Monthly = "monthly";
        public const string Bimonthly = "bimonthly";
        public const string Custom = "custom";

        /// <summary>
        /// Lists the period-type constants; a new constant must also be added here to be included.
        /// </summary>
        public static readonly string[] All = { Monthly, Bimonthly, Custom };
    }

    /// <summary>
    /// Valid reporting types for reporting schedules.
    /// </summary>
    public static class ReportingTypes
    {
        public const string Flow10TransactionsSales = "Flow10TransactionsSales";
        public const string Flow10TransactionsPurchases = "Flow10TransactionsPurchases";
        public const string Flow10Payments = "Flow10Payments";

        /// <summary>
        /// Lists the reporting-type constants; a new constant must also be added here and to both
        /// reporting-type mappers.
        /// </summary>
        public static readonly string[] All = { Flow10TransactionsSales, Flow10TransactionsPurchases, Flow10Payments };
    }
}

/// <summary>
/// Converts the lastRun property from DateTime (ISO timestamp) to ReportingScheduleLastRun object.
/// The API returns lastRun as a simple ISO timestamp string, but our model expects an object.
/// </summary>
public class LastRunConverter : JsonConverter<ReportingScheduleLastRunModel?>
{
    /// <summary>
    /// The order of the checks matters. Null comes first. A DateTime value comes next, because a
    /// reader set to parse dates reports an ISO string as a Date token, which the String branch
    /// would never see. Then come plain strings, then objects. Any other token, such as a number,
    /// gives null.
    /// </summary>
    public override ReportingScheduleLastRunModel? ReadJson(JsonReader reader, Type objectType, ReportingScheduleLastRunModel? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        // A reader that parses dates gives an ISO timestamp as a date token.
        if (reader.Value is DateTime date)
            return new ReportingScheduleLastRunModel { CompletedAt = date };

        // If it's a string, convert to CompletedAt
        if (reader.TokenType == JsonToken.String)
        {
            var dateValue = reader.Value?.ToString();
            // DateTime.TryParse uses the current culture, so text it cannot read yields null
            // instead of an exception.
            if (DateTime.TryParse(dateValue, out var dateTime))
            {
                return new ReportingScheduleLastRunModel { CompletedAt = dateTime };
            }
            return null;
        }

        // If it's an object, deserialize it normally
        if (reader.TokenType == JsonToken.StartObject)
        {
            // JObject.Load reads the whole object, leaving the reader at its end as a converter
            // must. Missing fields yield null through the null-conditional access.
            var obj = JObject.Load(reader);
            return new ReportingScheduleLastRunModel
            {
                Status = obj["status"]?.Value<string>(),
                StartedAt = obj["startedAt"]?.Value<DateTime?>(),
                CompletedAt = obj["completedAt"]?.Value<DateTime?>()
            };
        }

        return null;
    }

    /// <summary>
    /// Always writes the object form, so a value that was read from a bare timestamp is written
    /// back as an object with only completedAt non-null.
    /// </summary>
    public override void WriteJson(JsonWriter writer, ReportingScheduleLastRunModel? value, JsonSerializer serializer)
    {
        serializer.Serialize(writer, value);
    }
}

/// <summary>
/// Sender identity of a schedule; registeredCompanyName is its only field not shared with the
/// source model.
/// </summary>
public class ReportingScheduleSenderModel
{
    [JsonProperty("accessPointAddressType")]
    public string? AccessPointAddressType { get; set; }

    [JsonProperty("accessPointAddress")]
    public string? AccessPointAddress { get; set; }

    [JsonProperty("registeredCompanyName")]
    public string? RegisteredCompanyName { get; set; }
}

/// <summary>
/// Same shape and JSON names as FileUploadSourceModel.
/// </summary>
public class ReportingScheduleSourceModel
{
    [JsonProperty("accessPointAddressType")]
    public string? AccessPointAddressType { get; set; }

    [JsonProperty("accessPointAddress")]
    public string? AccessPointAddress { get; set; }

    [JsonProperty("product")]
    public string? Product { get; set; }

    [JsonProperty("companyName")]
    public string? CompanyName { get; set; }
}

/// <summary>
/// DeadlineDays is produced from the calendar's LimiteLegale by
/// EReportingCalendarLimiteLegaleMapper.
/// </summary>
public class ReportingScheduleSubmissionModel
{
    [JsonProperty("delayDays")]
    public int? DelayDays { get; set; }

    [JsonProperty("deadlineDays")]
    public int? DeadlineDays { get; set; }
}

/// <summary>
/// Target of LastRunConverter; when the API sends only a timestamp, Status and StartedAt stay null.
/// </summary>
public class ReportingScheduleLastRunModel
{
    [JsonProperty("status")]
    public string? Status { get; set; }

    [JsonProperty("startedAt")]
    public DateTime? StartedAt { get; set; }

    [JsonProperty("completedAt")]
    public DateTime? CompletedAt { get; set; }
}
