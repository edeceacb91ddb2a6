/*
 * Task status values stored as short: Processing is 0, Done 1, Failed 2.
 */
namespace Supervisor100.Models.Common;

public enum CommonTaskStatusEvent : short
{
    Processing,
    Done,
    Failed
}
