/*
 * Carries one path string, MetadataPath, which stays null until a caller sets it.
 */
namespace Supervisor100.Models.SynchroModels.ZipFiles
{
    public class MetadataZipModel
    {
        public string MetadataPath { get; set; }
    }
}
