using Supervisor100.Models.Sage100Models;
using System;

namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    /// <summary>
    /// Specifies the class for the Sage100 queue notification.
    /// </summary>
    public class Sage100SqlNotificationQueue : ParametersGlobalModel
    {
        /// <summary>
        /// Gets, sets the processing order in the queue.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets, sets the date of creation of the element in the queue.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Get, sets the boolean of requirement for an action to performed.
        /// </summary>
        public bool IsAction { get; set; }

        /// <summary>
        /// Identifier unique of the notification.
        /// </summary>
        public string? NotifId { get; set; }

        /// <summary>
        /// Parameters of notification.
        /// </summary>
        public string? Parameters { get; set; }
        
        /// <summary>
        /// Status of the element in the queue.
        /// </summary>
        public string? Status { get; set; }

        /// <summary>
        /// Defaults to "SN" when the row is created without a domain.
        /// </summary>
        public string Domain { get; set; } = "SN";

        /// <summary>
        /// Optional files associated to the notification.
        /// </summary>
        public System.IO.Stream[]? Files { get; set; }
    }
}
