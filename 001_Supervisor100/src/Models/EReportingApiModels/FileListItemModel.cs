/*
 * Represents one entry in the list-files response. It shares its identity and status fields with
 * FileDetailModel but has no download or link fields. Instead it reuses FileUploadSourceModel and
 * FileUploadMetadataModel, so a listed file reports the same source and metadata that were sent
 * when it was uploaded.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.EReportingApiModels;

/// <summary>
/// File list item from List Files endpoint.
/// </summary>
public class FileListItemModel
{
    [JsonProperty("id")]
    public string? Id { get; set; }

    [JsonProperty("fileName")]
    public string? FileName { get; set; }

    /// <summary>
    /// Defaults to "FileUpload", the same default FileUploadModel uses, and is kept when the JSON
    /// omits "type".
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; set; } = "FileUpload";

    [JsonProperty("fileType")]
    public string? FileType { get; set; }

    [JsonProperty("description")]
    public string? Description { get; set; }

    [JsonProperty("status")]
    public string? Status { get; set; }

    [JsonProperty("uploadedAt")]
    public DateTime? UploadedAt { get; set; }

    [JsonProperty("source")]
    public FileUploadSourceModel? Source { get; set; }

    /// <summary>
    /// Same metadata shape sent on upload, including its own nested Source.
    /// </summary>
    [JsonProperty("metadata")]
    public FileUploadMetadataModel? Metadata { get; set; }

    public override string ToString()
    {
        return $"FileListItem(Id={Id}, FileName={FileName}, FileType={FileType}, Status={Status})";
    }
}
