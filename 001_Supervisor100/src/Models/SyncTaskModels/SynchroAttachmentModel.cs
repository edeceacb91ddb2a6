/*
 * Describes an attachment as a JSON object whose keys come from the JsonProperty attributes, so
 * renaming a C# property leaves its JSON name unchanged. Type starts as "Attachment", so a new
 * instance serializes with that type unless it is overwritten.
 */
using JsonApiSerializer.JsonApi;

using Newtonsoft.Json;

namespace Supervisor100.Models.SyncTaskModels
{
    public class SynchroAttachmentModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("uploadUrl")]
        public string UploadUrl { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; } = "Attachment";
        [JsonProperty("parent")]
        public string Parent { get; set; }
        [JsonProperty("fileLocation")]
        public string FileLocation { get; set; }
        [JsonProperty("fileName")]
        public string FileName { get; set; }
        [JsonProperty("extension")]
        public string Extension { get; set; }
        [JsonProperty("attachmentType")]
        public string AttachmentType { get; set; }
    }
}
