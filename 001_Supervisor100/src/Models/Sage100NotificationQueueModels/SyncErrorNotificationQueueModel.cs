/*
 * Sync error entry: ErpKey, SNId and an array of error messages, held as public fields.
 */
namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class SyncErrorNotificationQueueModel
    {
        public string? ErpKey;
        public string? SNId;
        public string[]? ErrorMessages;
    }
}
