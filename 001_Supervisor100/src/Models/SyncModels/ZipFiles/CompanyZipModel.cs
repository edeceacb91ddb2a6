/*
 * Carries one path string, CompanyPath, which stays null until a caller sets it.
 */
namespace Supervisor100.Models.SyncModels.ZipFiles
{
    public class CompanyZipModel
    {
        public string CompanyPath { get; set; }
    }
}
