namespace Supervisor100.Models.EReportingApiModels
{
    /// <summary>
    /// An e-reporting submission stored in the company database.
    /// </summary>
    public class SubmissionModel
    {
    }

    /// <summary>
    /// Sender of an e-reporting submission.
    /// </summary>
    public class SubmissionSenderModel
    {
    }

    /// <summary>
    /// Source of an e-reporting submission.
    /// </summary>
    public class SubmissionSourceModel
    {
    }

    /// <summary>
    /// One error of an e-reporting API answer.
    /// </summary>
    public class EReportingApiError
    {
    }
}
