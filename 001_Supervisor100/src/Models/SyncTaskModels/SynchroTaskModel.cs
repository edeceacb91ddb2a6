/*
 * Shapes a sync task for JSON. SynchroTaskModel carries identifiers and status text, an optional
 * SyncSummary of counts, and a relationship to one SynchroAttachmentModel. Type starts as
 * "SyncTask".
 */
using System;

using JsonApiSerializer.JsonApi;

using Newtonsoft.Json;

using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.SyncTaskModels
{
    public class SynchroTaskModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("packageType")]
        public string PackageType { get; set; }
        [JsonProperty("operationType")]
        public string OperationType { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("stepName")]
        public string StepName { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("summary")]
        public SyncSummary SyncSummary { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; } = "SyncTask";
        /// <summary>
        /// Unlike the other members, this one has no JsonProperty attribute, so the serializer
        /// settings decide its JSON name.
        /// </summary>
        public Relationship<SynchroAttachmentModel> Attachment { get; set; }
    }


    /// <summary>
    /// Every count is nullable and ignored when null, so a summary writes only the totals that were
    /// set. For example, setting only TotalInvoices to 5 serializes as {"totalInvoices":5}.
    /// </summary>
    public class SyncSummary
    {
        [JsonProperty("totalInvoices", NullValueHandling = NullValueHandling.Ignore)] 
        public long? TotalInvoices { get; set; }
        [JsonProperty("totalPayments", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalPayments { get; set; }
        [JsonProperty("totalCompanies", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalCompanies { get; set; }
        [JsonProperty("totalContacts", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalContacts { get; set; }
        [JsonProperty("totalGlAccounts", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalGlAccounts { get; set; }
        [JsonProperty("totalGlAccountEntries", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalGlAccountEntries { get; set; }
        [JsonProperty("totalCustomFields", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalCustomFields { get; set; }

    }

}
