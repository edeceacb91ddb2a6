namespace Supervisor100.Models.Common;

/// <summary>
/// One row of a company's task queue.
/// </summary>
public class CommonTaskQueue
{
    public string? CompanyId { get; set; }
    public int Order { get; set; }
    public string? TaskId { get; set; }
    public DateTime ExecutionDate { get; set; }
    public string? Parameters { get; set; }
}
