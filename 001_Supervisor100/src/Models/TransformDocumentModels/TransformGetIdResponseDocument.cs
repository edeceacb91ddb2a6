/*
 * Describes a returned document by its format and name, plus the URL to download it from.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformGetIdResponseDocument
    { 
        public string format { get; set; }
        public string name { get; set; }

        public string downloadUrl { get; set; }
    }
}
