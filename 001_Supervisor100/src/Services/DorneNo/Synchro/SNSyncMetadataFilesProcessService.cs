using Newtonsoft.Json;
using Supervisor100.Models.Common;
using Supervisor100.Models.SynchroModels.ZipFiles;

namespace Supervisor100.Services.DorneNo.Synchro;

/// <summary>
/// Writes the metadata file of a sync package: what the company database states about the company.
/// </summary>
public class SNSyncMetadataFilesProcessService
{
    private readonly ISqlQueryService _sqlQueryService;
    private string? _database;
    private (string siren, string siret, string defaultVatId) _company;

    public SNSyncMetadataFilesProcessService(ISqlQueryService sqlQueryService)
    {
        _sqlQueryService = sqlQueryService;
    }

    /// <summary>
    /// Reads the company of the database that CompanyId names.
    /// </summary>
    public async Task FillMetadata(CommonTaskQueue commonTaskQueue)
    {
        _database = commonTaskQueue.CompanyId;
        _company = await _sqlQueryService.SqlGetCompanyInfoAsync(_database);
    }

    /// <summary>
    /// Writes Metadata.json in the folder and returns its path.
    /// </summary>
    public async Task<MetadataZipModel> CreateSyncFilesAsync(string folder)
    {
        string path = Path.Combine(folder, "Metadata.json");
        await File.WriteAllTextAsync(path, JsonConvert.SerializeObject(new
        {
            database = _database,
            siren = _company.siren,
            siret = _company.siret,
            defaultVatId = _company.defaultVatId,
            createdAt = DateTime.UtcNow
        }));
        return new MetadataZipModel { MetadataPath = path };
    }
}
