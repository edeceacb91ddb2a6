/*
 * Builds a FacturX send command from a type and subtype, one document given by format and name,
 * and an array of connections, each named by id and provider, on top of the members inherited from
 * ParametersGlobalModel.
 */
using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.SendingDocumentModels
{
    public class SendingDocumentFacturXPostCommand : ParametersGlobalModel
    {
        public string type { get; set; } = default!;
        public string subtype { get; set; } = default!;
        public SendingDocumentFacturXPostDocument document { get; set; } = default!;
        public SendingDocumentFacturXPostConnection[] connections { get; set; } = default!;
    }

    public class SendingDocumentFacturXPostDocument
    {
        public string format { get; set; } = default!;
        public string name { get; set; } = default!;
    }

    public class SendingDocumentFacturXPostConnection
    {
        public string id { get; set; } = default!;
        public string provider { get; set; } = default!;
    }    
}
