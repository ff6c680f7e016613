/*
 * Two lookups over the injected HttpClient: a text search on nominatim/search in GeoJSON format
 * that returns its features, and a radius query that returns address points.
 */
using System.Globalization;
using System.Net.Http.Json;
using RennoLia.Shared.Nominatim.GeoJSON;

namespace RennoLia.Shared.Services
{
    public class GeoService
    {
        private readonly HttpClient http;

        public GeoService(HttpClient http) => this.http = http;

        public async Task<List<Feature>> GetFeatures(string query)
        {
            var collection = await http.GetFromJsonAsync<FeatureCollection>("nominatim/search?q=" + Uri.EscapeDataString(query) + "&format=geojson");
            // A JSON null body gives null here instead of an exception.
            return collection?.Features;
        }

        public async Task<List<AddressDetails>> GetAddressesForRadius(double lat, double lon, int straal)
        {
            // InvariantCulture keeps the decimal point, so lat 52.37 is sent as 52.37 and not as
            // 52,37 under a Dutch culture.
            return await http.GetFromJsonAsync<List<AddressDetails>>(string.Format(CultureInfo.InvariantCulture, "api/geo/addresses?lat={0}&lon={1}&radius={2}", lat, lon, straal));
        }
    }
}
