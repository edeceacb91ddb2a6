/*
 * Defines the request body for announcing a file upload and the response to that request. A
 * FileUploadModel names the file, one of the FileTypes values and optional metadata describing the
 * record type, invoice direction, date range, record count and emitting source. The response
 * returns an Id, a Location and an UploadUrl. Each FileTypes constant has a matching RecordTypes
 * constant, which is the same text without the "fr-e-reporting-" prefix. For example,
 * "fr-e-reporting-invoice-payments" pairs with "invoice-payments", so callers setting both should
 * pick the matching pair. FileUploadSourceModel appears both inside the metadata and directly on
 * listed files.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.EReportingApiModels;

/// <summary>
/// The FileUpload class for uploading files to Technology Provider API.
/// </summary>
public class FileUploadModel
{
    [JsonProperty("id")]
    public string? Id { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; } = "FileUpload";

    [JsonProperty("fileName")]
    public string? FileName { get; set; }

    /// <summary>
    /// Defaults to newline-delimited JSON, meaning one JSON record per line; a caller sending
    /// another format must override it.
    /// </summary>
    [JsonProperty("contentType")]
    public string ContentType { get; set; } = "application/x-ndjson";

    /// <summary>
    /// Expected to hold one of the FileTypes constants, though the property itself accepts any
    /// string.
    /// </summary>
    [JsonProperty("fileType")]
    public string? FileType { get; set; }

    [JsonProperty("description")]
    public string? Description { get; set; }

    [JsonProperty("metadata")]
    public FileUploadMetadataModel? Metadata { get; set; }

    public static class FileTypes
    {
        public const string Invoices = "fr-e-reporting-invoices";
        public const string InvoicePayments = "fr-e-reporting-invoice-payments";
        public const string Transactions = "fr-e-reporting-transactions";
        public const string TransactionsPayments = "fr-e-reporting-transactions-payments";
    }
}

/// <summary>
/// File upload metadata describing the file contents and source.
/// </summary>
public class FileUploadMetadataModel
{
    [JsonProperty("recordType")]
    public string? RecordType { get; set; }

    [JsonProperty("invoiceDirection")]
    public string? InvoiceDirection { get; set; }

    /// <summary>
    /// DateFrom and DateTo are plain strings, so their format is not checked here and is passed
    /// through as set.
    /// </summary>
    [JsonProperty("dateFrom")]
    public string? DateFrom { get; set; }

    [JsonProperty("dateTo")]
    public string? DateTo { get; set; }

    /// <summary>
    /// Nullable, so a count of zero stays distinct from a count that was never set.
    /// </summary>
    [JsonProperty("recordCount")]
    public int? RecordCount { get; set; }

    [JsonProperty("source")]
    public FileUploadSourceModel? Source { get; set; }

    /// <summary>
    /// Each value equals the matching FileTypes constant without its "fr-e-reporting-" prefix.
    /// </summary>
    public static class RecordTypes
    {
        public const string Invoices = "invoices";
        public const string InvoicePayments = "invoice-payments";
        public const string Transactions = "transactions";
        public const string TransactionsPayments = "transactions-payments";
    }

    /// <summary>
    /// Values for InvoiceDirection, in lower case, unlike the single-letter codes in
    /// EReportingFlowFile.TypeFlows.
    /// </summary>
    public static class InvoiceDirections
    {
        public const string Sales = "sales";
        public const string Purchases = "purchases";
    }
}

/// <summary>
/// File upload source information describing the file emission source.
/// </summary>
public class FileUploadSourceModel
{
    [JsonProperty("accessPointAddressType")]
    public string? AccessPointAddressType { get; set; }

    [JsonProperty("accessPointAddress")]
    public string? AccessPointAddress { get; set; }

    [JsonProperty("product")]
    public string? Product { get; set; }

    [JsonProperty("companyName")]
    public string? CompanyName { get; set; }
}

/// <summary>
/// File upload response from Technology Provider API.
/// </summary>
public class FileUploadResponseModel
{
    [JsonProperty("type")]
    public string Type { get; set; } = "FileUploadResponse";

    [JsonProperty("id")]
    public string? Id { get; set; }

    [JsonProperty("location")]
    public string? Location { get; set; }

    /// <summary>
    /// Returned by the service; the file content is expected to be sent to this address after the
    /// model is posted.
    /// </summary>
    [JsonProperty("uploadUrl")]
    public string? UploadUrl { get; set; }
}
