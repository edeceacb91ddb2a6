/*
 * Notification that a reporting file failed validation. It carries the period, ReportingType, a
 * file Id, and a list of errors with message, field, code and severity strings.
 */
using System.Collections.Generic;

namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class EReportingFileInvalidNotificationQueueModel
    {
        [Newtonsoft.Json.JsonProperty("DateStart")]
        public string DateStart { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("DateEnd")]
        public string DateEnd { get; set; } = null!;

        /// <summary>
        /// This is a plain int, so it reads 0 when the JSON key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ReportingType")]
        public int ReportingType { get; set; }

        [Newtonsoft.Json.JsonProperty("Id")]
        public string Id { get; set; } = null!;

        /// <summary>
        /// Errors starts as an empty list, so callers can iterate it without a null check. By
        /// default, Json.NET adds deserialized items into this existing list rather than replacing
        /// it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Errors")]
        public List<EReportingFileInvalidError> Errors { get; set; } = new List<EReportingFileInvalidError>(); // Ensure it's initialized
    }

    public class EReportingFileInvalidError
    {
        [Newtonsoft.Json.JsonProperty("Message")]
        public string Message { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("Field")]
        public string Field { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("Code")]
        public string Code { get; set; } = null!;

        [Newtonsoft.Json.JsonProperty("Severity")]
        public string Severity { get; set; } = null!;
    }


}
