/*
 * Setting that holds one application enrollment identifier as a nullable string.
 */
namespace Supervisor100.Models.Sage100SettingsModels
{
    public class AppEnrollmentSettingsModel
    {
        public string? AppEnrollmentId { get; set; }
    }
}
