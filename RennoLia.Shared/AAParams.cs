/*
 * A city id plus a cityName that model validation requires to be non-empty.
 */
using System.ComponentModel.DataAnnotations;

namespace RennoLia.Shared
{
    public class AAParams
    {
        public int cityId { get; set; }
        [Required]
        public string cityName { get; set; }
    }
}
