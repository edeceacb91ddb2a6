/*
 * Five nullable strings with no defaults: RefusCode with RefusIntitule, ActionCode with
 * ActionIntitule, and Commentaire.
 */
using System;

namespace Supervisor100.Models.Sage100Models
{
    public class Sage100MotifRefusModel
    {

        public string? RefusCode { get; set; }
        public string? RefusIntitule { get; set; }
        public string? ActionCode { get; set; }
        public string? ActionIntitule { get; set; }
        public string? Commentaire { get; set; }
    }
}
