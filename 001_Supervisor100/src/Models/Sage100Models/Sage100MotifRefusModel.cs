using System;

namespace Supervisor100.Models.Sage100Models
{
    /// <summary>
    /// ActionIntitule and Commentaire are DateTime and not nullable, so missing values become
    /// DateTime.MinValue.
    /// </summary>
    public class Sage100MotifRefusModel
    {

        public string? RefusCode { get; set; }
        public string? RefusIntitule { get; set; }
        public string? ActionCode { get; set; }
        public DateTime ActionIntitule { get; set; }
        public DateTime Commentaire { get; set; }
    }
}
