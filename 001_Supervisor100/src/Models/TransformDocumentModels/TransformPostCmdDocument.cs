/*
 * Identifies a document to send by its format and name.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformPostCmdDocument
    {
        public string format { get; set; }
        public string name { get; set; }
    }
}
