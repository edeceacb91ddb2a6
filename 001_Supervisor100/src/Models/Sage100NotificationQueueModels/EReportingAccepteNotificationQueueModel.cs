/*
 * Period bounds given as DateStart and DateEnd strings, declared non-null through null! although
 * nothing here assigns them.
 */
namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class EReportingAccepteNotificationQueueModel
    {
        [Newtonsoft.Json.JsonProperty("DateStart")]
        public string DateStart { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("DateEnd")]
        public string DateEnd { get; set; } = null!;

    }
}
