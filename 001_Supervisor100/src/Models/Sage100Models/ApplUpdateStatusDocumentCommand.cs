/*
 * Status update command for one document: documentId and status text, plus inherited testId.
 */
namespace Supervisor100.Models.Sage100Models
{
    public class ApplUpdateStatusDocumentCommand : ParametersGlobalModel
	{
		public string? documentId { get; set; }
		public string? status { get; set; }
	}
}
