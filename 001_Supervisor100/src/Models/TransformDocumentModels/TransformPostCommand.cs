/*
 * Carries a document, a humanReadableDocument string and an output format; unlike the other
 * commands, it does not inherit ParametersGlobalModel.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformPostCommand
    {
        public TransformPostCmdDocument document { get; set; }
        public string humanReadableDocument { get; set; }
        public string outputFormat { get; set; }
    }
}
