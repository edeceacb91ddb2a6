/*
 * Gives the human-readable document's name and the URL to upload it to.
 */
using Newtonsoft.Json;

namespace Supervisor100.Models.TransformDocumentModels
{
    public class TransformPostResponseHumanreadabledocument
    {
        public string name { get; set; }
        public string uploadUrl { get; set; }
    }
}
