/*
 * Declares three per-database calls: send invitations, list users and read a business. Each takes
 * an optional filter that defaults to null, and the send call returns a string.
 */
using Supervisor100.Models.TalteTixModels;
using Supervisor100.Services.DorneNo.Api;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Supervisor100.Services.SXP
{
    public interface ISXP_SendInvitationUser
    {
        Task<string> SendInvitation(string database, string filter = null);
        Task<List<UserSxpModel>> GetUser(string database, string filter = null);
        Task<BusinessInfo> GetBusiness(string database, string BusinessId, string filter = null);
    }
}
