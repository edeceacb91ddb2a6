/*
 * Holds a uuid, a status string and a document whose fields include a download URL.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformGetIdResponse
    {
        public string uuid { get; set; }
        public TransformGetIdResponseDocument document { get; set; }
        public string status { get; set; }
    }
}
