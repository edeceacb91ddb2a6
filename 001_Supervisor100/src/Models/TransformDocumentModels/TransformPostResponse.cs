/*
 * Extends ParametersGlobalModel with the reply fields: a uuid, a status and an output format. It
 * also holds a document and a human-readable document, each with its own upload URL.
 */
using Newtonsoft.Json;
using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformPostResponse : ParametersGlobalModel
    {
        public TransformPostResponseDocument document { get; set; }
        public TransformPostResponseHumanreadabledocument humanReadableDocument { get; set; }
        public string uuid { get; set; }
        public string outputFormat  { get; set; }
        public string status  { get; set; }
    }
}
