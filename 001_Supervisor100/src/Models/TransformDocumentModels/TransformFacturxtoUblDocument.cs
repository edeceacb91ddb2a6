/*
 * Identifies a document by a format string and a name.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformFacturxtoUblDocument
    {
        public string format { get; set; }
        public string name { get; set; }
    }
}
