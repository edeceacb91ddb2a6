/*
 * Holds the DateStart and DateEnd strings of a period; null! silences nullability warnings but
 * sets no value.
 */
namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class EReportingDepotNotificationQueueModel
    {
        [Newtonsoft.Json.JsonProperty("DateStart")]
        public string DateStart { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("DateEnd")]
        public string DateEnd { get; set; } = null!;

    }
}
