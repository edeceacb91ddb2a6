/*
 * Task queue row holding company, order, creation and execution times, repeat count, sync and
 * internet flags, task id, a parameters string, status and domain.
 */
using System;

namespace Supervisor100.Models.Sage100TaskQueueModels
{
    public class Sage100TaskQueue
    {
        public string? CompanyId { get; set; }

        public int Order { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime ExecutionDate { get; set; }

        /// <summary>
        /// Value-typed members default to 0, false or DateTime.MinValue when unset.
        /// </summary>
        public int AutoRepeat { get; set; }

        public bool Sync { get; set; }

        public bool NeedInternet { get; set; }

        public string? TaskId { get; set; }

        public string? Parameters { get; set; }

        public string? Status { get; set; }

        public string? Domain { get; set; }
    }
}
