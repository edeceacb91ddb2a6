/*
 * Notification carrying a document identifier. The document holds an id, a nested Sage 100
 * document with name and int type, and a status string, plus inherited testId.
 */
using Supervisor100.Enums;
using Supervisor100.Models.Sage100Models;
using System.Reflection.Emit;

namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class Sage100NotifQueueSendingDocIdModel : ParametersGlobalModel
    {
        public DocumentIdModel? document { get; set; }
    }
    public class SendingDocumentsDocumentSage100
    {
        /// <summary>
        /// Sage 100 document identifier
        /// </summary>
        public string? name { get; set; }
        /// <summary>
        /// This is a non-nullable int, so a missing type reads as 0.
        /// </summary>
        public int type { get; set; }
    }
    public class DocumentIdModel
    {
        /// <summary>
        /// DorneNo document identifier
        /// </summary>
        public string? id { get; set; }

        /// <summary>
        /// Sage 100 document identifier
        /// </summary>
        public SendingDocumentsDocumentSage100? documentSage100 { get; set; }

        /// <summary>
        /// Status is a free string here, not an enum.
        /// </summary>
        public string? status { get; set; }
    }
}
