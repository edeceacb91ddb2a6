/*
 * Pairs an organisation identifier with a company identifier, both starting as empty strings
 * rather than null.
 */
namespace Supervisor100.Models
{
    public class CompanyInfoModel
    {
        public string OrganisationId { get; set; } = "";
        public string CompanyId { get; set; } = "";
    }
}
