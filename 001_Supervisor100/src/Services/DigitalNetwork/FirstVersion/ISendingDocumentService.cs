/*
 * Declares how documents are sent for a database: post a document or a Factur-X command, upload
 * the files with the response that post returned, and query a document's status by its identifier.
 * Each upload method takes the response object from the matching post call, so the post must
 * complete before its upload can be called.
 */
using Supervisor100.Models.Sage100Models;
using Supervisor100.Models.SendingDocumentModels;
using System.Threading.Tasks;

namespace Supervisor100.Services.DigitalNetwork.FirstVersion
{
    public interface ISendingDocumentService
    {
        Task<SendingDocumentStatusModel> GetStatusAsync(string database, string idDocument);
        Task<SendDocumentPostResponse> PostDocumentAsync(string database, Sage100SendingDocumentModel sage100SendingDocumentsModels);
        Task<SendDocumentFacturXPostResponse> PostDocumentFacturXAsync(string database, Sage100SendingDocumentFacturXCommand facturXCommand);
        /// <summary>
        /// Unlike the post calls, the upload methods take no database name, only the earlier
        /// response and the command or model.
        /// </summary>
        Task UploadFacturXFileAsync(Models.SendingDocumentModels.SendDocumentFacturXPostResponse response, Sage100SendingDocumentFacturXCommand facturXCommand);
        Task UploadFilesAsync(SendDocumentPostResponse response, Sage100SendingDocumentModel sage100SendingDocumentsModels);
        /// <summary>
        /// This overload takes explicit PDF and UBL file paths in place of the sending document
        /// model.
        /// </summary>
        Task UploadFilesAsync(SendDocumentPostResponse response, string invoicePdfPath, string invoiceUblPath);
    }
}
