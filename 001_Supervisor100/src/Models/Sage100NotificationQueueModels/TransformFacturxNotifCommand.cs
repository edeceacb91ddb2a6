/*
 * Document transform command: documentId plus a facturx file given by name and stream id, with
 * inherited testId.
 */
using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.Sage100NotificationQueueModels
{
    public class TransformFacturxNotifCommand : ParametersGlobalModel
    {
        public string? documentId { get; set; }
        public TransformFacturxFacturx? facturx { get; set; }
    }
    public class TransformFacturxFacturx
    {
		public string? name { get; set; }
		public string? idstream { get; set; }
    }
}
