/*
 * Sync task status record: identifier, status, operation and package type, message and step name,
 * all kept as nullable strings with no parsing here.
 */
using Supervisor100.Enums;
using Supervisor100.Helpers;

namespace Supervisor100.Models.DorneNoModels
{
    public class SyncTaskModel
    {
        public string? Id { get; set; }
        public string? Status { get; set; }
        public string? OperationType { get; set; }
        public string? Message { get; set; }
        public string? PackageType { get; set; }
        public string? StepName { get; set; }

    }
}
