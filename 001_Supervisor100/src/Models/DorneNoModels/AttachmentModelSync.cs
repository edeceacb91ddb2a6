/*
 * Holds the sync data for one attachment: its keys, its type and file name, plus the members
 * inherited from UpdateSyncModel.
 */
namespace Supervisor100.Models.DorneNoModels
{
    public class AttachmentModelSync : UpdateSyncModel
    {
        public string? tableKey { get; set; }
        public string? objectErpKey { get; set; }
        public string? erpKey { get; set; }
        public string? attachmentType { get; set; }
        public string? fileName { get; set; }
    }
}
