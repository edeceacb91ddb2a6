/*
 * Test scenario settings: task model name, task count and where results are written, plus
 * inherited testId.
 */
namespace Supervisor100.Models.Sage100Models.TestsModels
{
    public class TestParametersModel : ParametersGlobalModel
    {
        public string? TaskModelName { get; set; }
        public int? NbTasksInScenario { get; set; }
        public string? ResultsDirectory { get; set; }
        public string? ResultFileName { get; set; }
    }
}
