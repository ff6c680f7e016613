/*
 * Query parameters: a required dataclass, a city id, a radius, an item cap, and a latitude and
 * longitude.
 */
using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared
{
    public class PolDataParams
    {
        [Required]
        public string dataclass { get; set; }
        public int cityid { get; set; }
        public double radius { get; set; }
        public int maxitems { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
    }
}
