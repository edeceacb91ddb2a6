namespace Supervisor100.Models.Sage100Models
{
    /// <summary>
    /// Base of the command and notification models; testId stays null outside test runs.
    /// </summary>
    public class ParametersGlobalModel
    {
        /// <summary>
        /// Test identifier.
        /// </summary>
        public int? testId { get; set; }
    }
}
