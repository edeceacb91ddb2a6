/*
 * Declares a single asynchronous call that posts a model of synchronized sending documents for the
 * named database.
 */
using System.Threading.Tasks;
using Supervisor100.Models.Sage100Models;

namespace Supervisor100.Services.DigitalNetwork.SendingDocuments
{
    public interface ISNSendingDocumentService
    {
        Task PostDocumentAsync(string database, Sage100SyncSendingDocumentsModel sage100SendingDocuments);
    }
}
