/*
 * The part of a GeoJSON FeatureCollection that GeoService reads from the nominatim search: each
 * feature's display_name and its geometry coordinates.
 */
using System.Text.Json.Serialization;

namespace RennoLia.Shared.Nominatim.GeoJSON
{
    public class FeatureCollection
    {
        public List<Feature> Features { get; set; }
    }

    public class Feature
    {
        public Properties Properties { get; set; }
        public Geometry Geometry { get; set; }
    }

    public class Properties
    {
        [JsonPropertyName("display_name")]
        public string DisplayName { get; set; }
    }

    public class Geometry
    {
        /// <summary>
        /// GeoJSON orders a point's coordinates longitude first, then latitude, so index 0 is the
        /// longitude.
        /// </summary>
        public List<double> Coordinates { get; set; }
    }
}
