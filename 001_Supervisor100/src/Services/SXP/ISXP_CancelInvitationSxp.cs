/*
 * Declares a single per-database call that cancels invitations, with an optional filter string
 * that defaults to null.
 */
using Supervisor100.Models.TalteTixModels;
using Supervisor100.Services.DorneNo.Api;
using System.Threading.Tasks;

namespace Supervisor100.Services.SXP
{
    public interface ISXP_CancelInvitationSxp
    {
        Task CancelInvitation(string database, string filter = null);
    }
}
