/*
 * A map point given by latitude and longitude, with marker type and colour as text.
 */
namespace RennoLia.Shared
{
    public class MapMarker
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string MarkerType { get; set; }
        public string MarkerColor { get; set; }
    }
}
