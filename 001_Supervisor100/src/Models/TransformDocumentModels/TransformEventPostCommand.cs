/*
 * Adds a transform id and a document id to the members inherited from ParametersGlobalModel.
 */
using Newtonsoft.Json;

using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformEventPostCommand : ParametersGlobalModel
    {
        public string transformId { get; set; }
        public string documentId { get; set; }
        
    }
}
