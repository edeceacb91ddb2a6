/*
 * Defines the two request bodies that start a submission, and the result of that request. One body
 * describes the submission by reporting type, date range, sender and source. The other points at
 * an existing draft report through DraftReportId. Both carry the type "start-submission" and
 * default IsCorrection to true. The result holds only a ContentLocation string.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.EReportingApiModels;

public class StartSubmissionByPeriodModel
{
    [JsonProperty("type")]
    public string Type { get; set; } = "start-submission";

    [JsonProperty("reportingType")]
    public string? ReportingType { get; set; }

    [JsonProperty("dateFrom")]
    public string? DateFrom { get; set; }

    [JsonProperty("dateTo")]
    public string? DateTo { get; set; }

    /// <summary>
    /// Defaults to true, so a body built without setting it is sent as a correction; it must be set
    /// to false explicitly otherwise.
    /// </summary>
    [JsonProperty("isCorrection")]
    public bool IsCorrection { get; set; } = true;

    [JsonProperty("sender")]
    public SubmissionSenderModel? Sender { get; set; }

    [JsonProperty("source")]
    public SubmissionSourceModel? Source { get; set; }

    [JsonProperty("accessPointId")]
    public string? AccessPointId { get; set; }
}

public class StartSubmissionFromDraftModel
{
    [JsonProperty("type")]
    public string Type { get; set; } = "start-submission";

    [JsonProperty("id")]
    public string? Id { get; set; }

    [JsonProperty("draftReportId")]
    public string? DraftReportId { get; set; }

    /// <summary>
    /// Same default as the by-period body: true unless the caller sets it.
    /// </summary>
    [JsonProperty("isCorrection")]
    public bool IsCorrection { get; set; } = true;

    [JsonProperty("source")]
    public SubmissionSourceModel? Source { get; set; }

    [JsonProperty("accessPointId")]
    public string? AccessPointId { get; set; }
}

public class StartSubmissionResponseModel
{
    /// <summary>
    /// Has no JsonProperty name, unlike the other models here.
    /// </summary>
    public string? ContentLocation { get; set; }
}
