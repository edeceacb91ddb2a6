/*
 * Describes one queued unit of work whose scheduling and outcome data sit beside a run method fed
 * by a CommonTaskQueue. Complete takes an eStatus.
 */
using Supervisor100.Configuration.TaskErrorPolicy;
using Supervisor100.Models.Common;

namespace Supervisor100.TaskQueue;

public interface ITaskQueue
{
    Task RunTaskAsync(CommonTaskQueue sqlCommonTaskQueue);
    /// <summary>
    /// The setter is public on the interface, so Status is not confined to changes made through
    /// Complete.
    /// </summary>
    eStatus Status { get; set; }
    string CompanyId { get; set; }
    int Order { get; set; }
    DateTime CreationTime { get; set; }
    string Result { get; set; }
    bool Sync { get; set; }
    int AutoRepeat { get; set; }
    TaskErrorPolicy TaskErrorPolicy { get; set; }
    string Domain { get; set; }
    void Complete(eStatus status);
    void Dump();
}

/// <summary>
/// The members have no explicit values, so they number from zero in declaration order, ToRun 0
/// through Abandoned 4. Reordering them changes any stored or compared integer value.
/// </summary>
public enum eStatus
{
    ToRun,
    Running,
    Completed,
    Error,
    Abandoned
}
