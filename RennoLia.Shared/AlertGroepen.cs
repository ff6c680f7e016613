/*
 * A group with an integer id, a required name and polygon data kept as text.
 */
using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared
{
    public class AlertGroepen
    {
        public int GroepId { get; set; }
        [Required]
        public string GroepNaam { get; set; }
        public string PolygonData { get; set; }
    }
}
