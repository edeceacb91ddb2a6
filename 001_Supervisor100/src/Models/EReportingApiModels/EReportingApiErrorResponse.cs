/*
 * Error body from the e-reporting API: a JSON "errors" array mapped to Errors, plus an error
 * source holding a "header" string.
 */
using System.Collections.Generic;

namespace Supervisor100.Models.EReportingApiModels
{
    public class EReportingApiErrorResponse
    {
        [Newtonsoft.Json.JsonProperty("errors")]
        public List<EReportingApiError>? Errors { get; set; }

  
    }

    public class EReportingApiErrorSource
    {
        [Newtonsoft.Json.JsonProperty("header")]
        public string? Header { get; set; }
    }
}
