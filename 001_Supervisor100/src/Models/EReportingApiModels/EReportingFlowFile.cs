/*
 * Holds one flow file entry read from JSON, with its dates kept as raw strings and its file
 * content left untyped.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.EReportingApiModels
{
    public class EReportingFlowFile
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("TypeFlow")]
        public string TypeFlow { get; set; }

        [JsonProperty("DateStart")]
        public string DateStart { get; set; }

        [JsonProperty("DateEnd")]
        public string DateEnd { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET stores whatever token it reads here, such as an object, an
        /// array or a primitive, rather than a fixed type.
        /// </summary>
        [JsonProperty("File")]
        public object File { get; set; }

        /// <summary>
        /// Codes expected in TypeFlow.
        /// </summary>
        public static class TypeFlows
        {
            public const string Sales = "V";
            public const string Purchases = "A";
        }
    }
}
