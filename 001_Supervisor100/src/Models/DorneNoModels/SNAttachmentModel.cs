/*
 * Describes an attachment as a type, an id and a nested attributes object that holds its parent,
 * file location, name, extension, type and download URL.
 */
namespace Supervisor100.Models.DorneNoModels
{
    public class SNAttachmentModel
    {
        /// <summary>
        /// Each string member here starts as null through default! until it is assigned, even
        /// though its type is non-nullable.
        /// </summary>
        public string type { get; set; } = default!;
        public string id { get; set; } = default!;
        public SNAttributes attributes { get; set; } = default!;
    }
    
    public class SNAttributes
    {
        public string parent { get; set; } = default!;
        public string fileLocation { get; set; }= default!;
        public string fileName { get; set; } = default!;
        public string fileExtension { get; set; } = default!;
        public string attachmentType { get; set; } = default!;
        public string downloadUrl { get; set; } = default!;
    }
}
