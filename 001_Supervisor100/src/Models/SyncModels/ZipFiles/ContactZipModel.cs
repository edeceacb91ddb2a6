/*
 * Carries one path string, ContactPath, which stays null until a caller sets it.
 */
namespace Supervisor100.Models.SyncModels.ZipFiles
{
    public class ContactZipModel
    {
        public string ContactPath { get; set; }
    }
}
