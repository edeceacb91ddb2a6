/*
 * Extends ParametersGlobalModel with a document, identified by format and name, and a requested
 * output format string.
 */
using Newtonsoft.Json;

using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformFacturxtoUblCommand : ParametersGlobalModel
    {
        public TransformFacturxtoUblDocument document { get; set; }
        public string outputFormat { get; set; }
        
    }
}
