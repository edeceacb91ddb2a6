/*
 * Describes a document by its format and name, plus the URL to upload it to.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformPostResponseDocument
    {
        public string format { get; set; }
        public string name { get; set; }
        public string uploadUrl { get; set; }
    }
}
