using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared
{
    public class AddressMappings
    {
        public int MappingId { get; set; }
        [Range(1, int.MaxValue)]
        public int WijkId { get; set; }
        [Range(1, int.MaxValue)]
        public int AlertGroepId { get; set; }
        [Required]
        public string StraatNaam { get; set; }
    }
}
