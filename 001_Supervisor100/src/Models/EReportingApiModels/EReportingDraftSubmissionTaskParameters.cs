/*
 * Task parameters naming a draft report by DraftReportId, with IsCorrection defaulting to false
 * when absent.
 */
namespace Supervisor100.Models.EReportingApiModels
{
    public class EReportingDraftSubmissionTaskParameters
    {
        [Newtonsoft.Json.JsonProperty("DraftReportId")]
        public string? DraftReportId { get; set; }

        [Newtonsoft.Json.JsonProperty("IsCorrection")]
        public bool IsCorrection { get; set; }

    }
}
