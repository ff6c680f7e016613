/*
 * A newsletter with a subject, a required text and Articles, a comma-separated list of article ids
 * as NieuwsbriefAddBase writes it; TargetType (Allemaal, Wijk or gebruiker) and TargetData travel
 * with it, plus a creation time and a Log text.
 */
using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared
{
    public class Nieuwsbrief
    {
        public enum TargetTypes
        {
            Allemaal,
            Wijk,
            gebruiker
        }

        public int Id { get; set; }
        public string NewsSubject { get; set; }
        [Required]
        public string NewsText { get; set; }
        public string Articles { get; set; }
        public TargetTypes TargetType { get; set; }
        public string TargetData { get; set; }
        public DateTime DateCreated { get; set; }
        public string Log { get; set; }
    }
}
