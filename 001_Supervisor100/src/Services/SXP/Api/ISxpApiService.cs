/*
 * Declares asynchronous calls on one business, chosen by a string businessId within a database:
 * read and update the business model, update one address, and list all of its addresses.
 */
using System.Threading.Tasks;
using Supervisor100.Models.TalteTixModels;

namespace Supervisor100.Services.SXP.Api
{
    public interface ISxpApiService
    {
        // Update business
        Task UpdateBusinessAsync(string database, string businessId, SxpBusinessModel businessModel);

        // Update business address
        Task UpdateBusinessAddressAsync(string database, string businessId, SxpAddressModel addressModel);

        // Get all business addresses
        Task<System.Collections.Generic.List<SxpAddressModel>> GetAllBusinessAddressesAsync(string database, string businessId);

        // Get business
        Task<SxpBusinessModel> GetBusinessAsync(string database, string businessId);
    }
}
