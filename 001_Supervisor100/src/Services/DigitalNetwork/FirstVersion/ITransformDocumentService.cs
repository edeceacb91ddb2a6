/*
 * Declares a transform flow for a database: post a transform, upload its files with the post
 * response, look the transform up by identifier, then download the result as a Stream using that
 * lookup response. Because the download needs the response from GetIdAsync, the lookup must come
 * first. A Factur-X to UBL transform is posted by a separate call.
 */
using Supervisor100.Models.Sage100Models;
using Supervisor100.Models.TransformDocumentModels;
using System.IO;
using System.Threading.Tasks;

namespace Supervisor100.Services.DigitalNetwork.FirstVersion
{
    public interface ITransformDocumentService
    {
        Task<Stream> DownloadFileAsync(string database, TransformGetIdResponse response);
        Task<TransformGetIdResponse> GetIdAsync(string database, string idTransform);
        Task<TransformPostResponse> PostTransformAsync(string database, Sage100TransformDocumentsModel sage100TransformDocumentsModel);
        Task UploadFilesAsync(TransformPostResponse response, Sage100TransformDocumentsModel sage100TransformDocumentsModel);
        Task PostTransformFacturXtoUblAsync(string database, TransformFacturxtoUblCommand command);
    }
}
