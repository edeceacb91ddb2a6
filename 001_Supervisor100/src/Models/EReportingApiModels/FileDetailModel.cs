/*
 * Describes the JSON for a single file as returned by the get-file call, plus a model for one
 * validation error. FileDetailModel carries the file's identity, type, status and download
 * location. When the service exposes an error file, Links.Errors holds its href and content type.
 * Every field except Type is nullable, so an absent JSON property simply leaves it null.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.EReportingApiModels;

/// <summary>
/// File detail response from Get File endpoint.
/// </summary>
public class FileDetailModel
{
    [JsonProperty("id")]
    public string? Id { get; set; }

    [JsonProperty("fileName")]
    public string? FileName { get; set; }

    /// <summary>
    /// Keeps "FileDetail" when the JSON has no "type" property, because deserialization then never
    /// overwrites the initializer.
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; set; } = "FileDetail";

    [JsonProperty("fileType")]
    public string? FileType { get; set; }

    [JsonProperty("description")]
    public string? Description { get; set; }

    [JsonProperty("contentType")]
    public string? ContentType { get; set; }

    [JsonProperty("eTag")]
    public string? ETag { get; set; }

    [JsonProperty("downloadUrl")]
    public string? DownloadUrl { get; set; }

    [JsonProperty("location")]
    public string? Location { get; set; }

    [JsonProperty("status")]
    public string? Status { get; set; }

    /// <summary>
    /// Json.NET parses the timestamp into a DateTime; it stays null if the property is missing or
    /// null.
    /// </summary>
    [JsonProperty("uploadedAt")]
    public DateTime? UploadedAt { get; set; }

    [JsonProperty("links")]
    public FileDetailLinksModel? Links { get; set; }

    /// <summary>
    /// Summarises only identity and status; URLs, ETag and links are left out of the text.
    /// </summary>
    public override string ToString()
    {
        return $"FileDetail(Id={Id}, FileName={FileName}, FileType={FileType}, Status={Status})";
    }
}

/// <summary>
/// Links object containing relevant HATEOAS links for file details.
/// </summary>
public class FileDetailLinksModel
{
    /// <summary>
    /// Null when the response carries no error link.
    /// </summary>
    [JsonProperty("errors")]
    public FileDetailErrorLinkModel? Errors { get; set; }
}

/// <summary>
/// Error file link details.
/// </summary>
public class FileDetailErrorLinkModel
{
    [JsonProperty("href")]
    public string? Href { get; set; }

    [JsonProperty("contentType")]
    public string? ContentType { get; set; }
}

/// <summary>
/// Validation error details for file processing.
/// </summary>
public class FileValidationError
{
    /// <summary>
    /// Nullable so that an error which is not tied to a particular line can still be represented.
    /// </summary>
    [JsonProperty("line")]
    public int? Line { get; set; }

    [JsonProperty("field")]
    public string? Field { get; set; }

    [JsonProperty("code")]
    public string? Code { get; set; }

    [JsonProperty("message")]
    public string? Message { get; set; }

    [JsonProperty("severity")]
    public string? Severity { get; set; }
}
