/*
 * Refusal notification payload: DateStart and DateEnd period bounds plus ReportUrl, all strings
 * declared non-null with null! and no default.
 */
namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class EReportingRefuseNotificationQueueModel
    {
        [Newtonsoft.Json.JsonProperty("DateStart")]
        public string DateStart { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("DateEnd")]
        public string DateEnd { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("ReportUrl")]
        public string ReportUrl { get; set; } = null!;

    }
}
