/*
 * Declares a single per-database call that unlinks users, with an optional null filter.
 */
using Supervisor100.Services.DorneNo.Api;
using System.Threading.Tasks;

namespace Supervisor100.Services.SXP
{
    public interface ISXP_UnlinkUser
    {
        Task UnlinkUser(string database, string filter = null);
    }
}
