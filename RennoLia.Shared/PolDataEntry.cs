/*
 * Pairs a dataclass name and a city id with a last-updated time.
 */
namespace RennoLia.Shared
{
    public class PolDataEntry
    {
        public string dataclass { get; set; }
        public int cityid { get; set; }
        public DateTime lastupdated { get; set; }
    }
}
