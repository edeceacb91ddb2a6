/*
 * Declares per-database calls for received documents: fetch a document's response by its
 * identifier, download a file as a Stream from a given URL, and send an external status update
 * command.
 */
using Supervisor100.Models.ReceivingDocumentModels;
using Supervisor100.Models.Sage100Models;
using System.IO;
using System.Threading.Tasks;

namespace Supervisor100.Services.DigitalNetwork.FirstVersion
{
    public interface IReceivingDocumentService
    {
        Task<ReceivingDocumentGetDocResponse> GetDocumentAsync(string database, string idDocument);
        Task<Stream> DownloadFileAsync(string database, string downloadUrl);
        Task UpdateExternalStatusDocument(string database, ApplUpdateStatusDocumentCommand command);
    }
}
