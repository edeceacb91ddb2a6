/*
 * Payload with only DateStart and DateEnd period strings, both marked non-null with null! and left
 * unset here.
 */
namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class EReportingNoFilesNotificationQueueModel
    {
        [Newtonsoft.Json.JsonProperty("DateStart")]
        public string DateStart { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("DateEnd")]
        public string DateEnd { get; set; } = null!;

    }
}
