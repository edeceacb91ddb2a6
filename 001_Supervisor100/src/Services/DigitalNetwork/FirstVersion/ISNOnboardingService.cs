/*
 * Declares app-enrollment operations, each run through a DorneNoConnector client for one database.
 * The operations create enrollments, set an enrollment identifier, read enrollment identifiers
 * back as Guids, and count enrollments as an int.
 */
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
        Task<Guid> CreateSNAppEnrollments(DorneNoConnector client, string database);
        Task SetAppEnrollmentId(DorneNoConnector client, string database);
        Task<Guid> GetAppEnrollmentId(DorneNoConnector client, string database);
        Task<Guid> GetSNAppEnrollmentId(DorneNoConnector client, string database);
        Task<int> GetSNCountAppEnrollmentId(DorneNoConnector client, string database);
    }
}
