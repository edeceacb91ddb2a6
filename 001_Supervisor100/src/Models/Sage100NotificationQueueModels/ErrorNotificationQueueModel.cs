/*
 * Error notification: a message plus an array of objects, each naming an SNId, an ErpKey and an
 * int Type as public fields.
 */
using System;

namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class ErrorNotificationQueueModel
    {
        public string? Message { get; set; }
        public ErrorNotificationQueueObject[]? ErrorObjects { get; set; }
    }

    public class ErrorNotificationQueueObject
    {
        public string? SNId;
        public string? ErpKey;
        public int Type;
    }
}
