/*
 * Links a StraatNaam to a WijkId and an AlertGroepId; validation rejects ids below 1, so an id
 * left at its default 0 is reported as a required field.
 */
using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared
{
    public class AddressMappings
    {
        public int MappingId { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "The {0} field is required.")]
        public int WijkId { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "The {0} field is required.")]
        public int AlertGroepId { get; set; }
        [Required]
        public string StraatNaam { get; set; }
    }
}
