using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared
{
    public class AddressMappings
    {
        public int MappingId { get; set; }
        public int WijkId { get; set; }
        public int AlertGroepId { get; set; }
        [Required]
        public string StraatNaam { get; set; }
    }
}
