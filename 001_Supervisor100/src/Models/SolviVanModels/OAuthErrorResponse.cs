/*
 * OAuth error body mapping the standard JSON error and error_description fields; being internal
 * and sealed, only this assembly uses it.
 */
using System.Reflection.Metadata;

namespace Supervisor100.Models.SolviVanModels
{
    internal sealed class OAuthErrorResponse
    {
        [Newtonsoft.Json.JsonProperty("error")]
        public string? Error { get; set; }

        [Newtonsoft.Json.JsonProperty("error_description")]
        public string? ErrorDescription { get; set; }
    }
}
