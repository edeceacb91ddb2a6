/*
 * Carries one path string, CurrencyPath, which stays null until a caller sets it.
 */
namespace Supervisor100.Models.SynchroModels.ZipFiles
{
    public class BaseCurrencyZipModel
    {
        public string CurrencyPath { get; set; }
    }
}
