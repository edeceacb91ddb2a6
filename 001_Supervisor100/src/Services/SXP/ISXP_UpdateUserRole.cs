/*
 * Declares a single per-database call that updates user roles, with an optional null filter.
 */
using System.Threading.Tasks;

namespace Supervisor100.Services.SXP
{
    public interface ISXP_UpdateUserRole
    {
        Task UpdateUserRole(string database, string filter = null);
    }
}
