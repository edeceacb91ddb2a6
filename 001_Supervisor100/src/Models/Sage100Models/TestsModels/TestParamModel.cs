namespace Supervisor100.Models.Sage100Models.TestsModels
{
    /// <summary>
    /// Test behaviour injected into processing; null fields fall back to the documented defaults.
    /// </summary>
    public class TestParamModel : ParametersGlobalModel
    {
        /// <summary>
        /// Name of the error generator. Default empty string, no error. 
        /// </summary>
        public string? GenError { get; set; }

        /// <summary>
        /// Duration of the treatment in milliseconds. Default 0.
        /// </summary>
        public int? Delay { get; set; }

        /// <summary>
        /// Field of the notification responsible for complexity. 
        /// </summary>
        public string? Notifs { get; set; }
    }
}
