/*
 * Keeps one network app enrollment id per company. The id is read from the company settings, and
 * when none parses, the connector supplies the first existing enrollment or creates one. That id
 * is then stored as JSON and read back. Settings go through ISettingsService, so they are cached
 * per database.
 */
using Newtonsoft.Json;
using Supervisor100.DorneNo;
using Supervisor100.Models.Sage100SettingsModels;
using Supervisor100.Services.Cache;

namespace Supervisor100.Services.DigitalNetwork.FirstVersion
{
    /// <summary>
    /// The app enrollment of a company on the network: kept in the company settings, created, read
    /// and counted through the network connector.
    /// </summary>
    public class SNOnboardingService : ISNOnboardingService
    {
        private const string AppEnrollmentSettingsKey = "SN.AppEnrollment";

        private readonly ISettingsService _settingsService;

        public SNOnboardingService(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public Task<Guid> CreateSNAppEnrollments(DorneNoConnector client, string database)
        {
            return client.CreateAppEnrollmentAsync();
        }

        public async Task SetAppEnrollmentId(DorneNoConnector client, string database)
        {
            // The id comes from the network, not from the settings, so calling this directly
            // overwrites any id already stored.
            var model = new AppEnrollmentSettingsModel { AppEnrollmentId = (await GetSNAppEnrollmentId(client, database)).ToString() };
            await _settingsService.SetSettingsAsync(database, AppEnrollmentSettingsKey, JsonConvert.SerializeObject(model));
        }

        /// <summary>
        /// The stored enrollment; one is found or created on the network when none is stored.
        /// </summary>
        public async Task<Guid> GetAppEnrollmentId(DorneNoConnector client, string database)
        {
            string stored = await _settingsService.GetSettingsAsync(database, AppEnrollmentSettingsKey);
            // A null setting becomes an empty string, which deserializes to null and fails the
            // parse, as does a stored id that is not a GUID; either case leads to a network
            // lookup.
            if (Guid.TryParse(JsonConvert.DeserializeObject<AppEnrollmentSettingsModel>(stored ?? "")?.AppEnrollmentId, out Guid id))
                return id;
            await SetAppEnrollmentId(client, database);
            // The value is read back through the settings cache, which SetSettingsAsync has just
            // updated, so this returns the id written by the step above.
            return Guid.Parse(JsonConvert.DeserializeObject<AppEnrollmentSettingsModel>(await _settingsService.GetSettingsAsync(database, AppEnrollmentSettingsKey))!.AppEnrollmentId!);
        }

        public async Task<Guid> GetSNAppEnrollmentId(DorneNoConnector client, string database)
        {
            var enrollments = await client.GetAppEnrollmentsAsync();
            // When several enrollments exist, the first in the returned list is used; an empty
            // list creates a new one.
            return enrollments.Count > 0 ? enrollments[0] : await CreateSNAppEnrollments(client, database);
        }

        public async Task<int> GetSNCountAppEnrollmentId(DorneNoConnector client, string database)
        {
            // Counts the enrollments on the network, whatever is stored in the settings.
            return (await client.GetAppEnrollmentsAsync()).Count;
        }
    }
}
