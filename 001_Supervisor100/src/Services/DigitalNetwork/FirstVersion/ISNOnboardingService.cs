using System;
using System.Threading.Tasks;
using Supervisor100.DorneNo;

namespace Supervisor100.Services.DigitalNetwork.FirstVersion
{
    /// <summary>
    /// Every member takes an DorneNoConnector client and the database name.
    /// </summary>
    public interface ISNOnboardingService
    {
        /// <summary>
        /// Returns the enrollment Guid created.
        /// </summary>
        Task<Guid> CreateSNAppEnRollments(DorneNoConnector client, string database);
        Task SetAppEnRollmentId(DorneNoConnector client, string database);
        Task<Guid> GetAppEnRollmentId(DorneNoConnector client, string database);
        Task<Guid> GetSNAppEnRollmentId(DorneNoConnector client, string database);
        /// <summary>
        /// Returns a count rather than an id.
        /// </summary>
        Task<int> GetSNCountAppEnRollmentId(DorneNoConnector client, string database);
    }
}
