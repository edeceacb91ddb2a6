/*
 * Declares a single per-database call that checks invitations, with an optional filter string that
 * defaults to null.
 */
using System.Threading.Tasks;
using Supervisor100.Services.DorneNo.Api;
using Supervisor100.Models.TalteTixModels;
using Supervisor100.Services.DigitalNetwork.FirstVersion;

namespace Supervisor100.Services.SXP
{
    public interface ISXP_CheckInvitationUser
    {
        Task CheckInvitation(string database, string filter = null);
    }
}
