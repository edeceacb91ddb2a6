/*
 * E-reporting flow task parameters. The class inherits testId from ParametersGlobalModel and adds
 * a flow Type, a Date kept as an unparsed string, and a nullable list of flow files.
 */
using Supervisor100.Models.Sage100Models;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Supervisor100.Models.EReportingApiModels
{
    public class EReportingFlowTaskParameters : ParametersGlobalModel
    {
        [Newtonsoft.Json.JsonProperty("Type")]
        public string? Type { get; set; }

        [Newtonsoft.Json.JsonProperty("Date")]
        public string? Date { get; set; }

        [Newtonsoft.Json.JsonProperty("Files")]
        public List<EReportingFlowFile>? Files { get; set; }
    }
}
