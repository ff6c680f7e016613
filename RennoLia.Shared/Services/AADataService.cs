/*
 * Typed GET calls over the injected HttpClient for the totals, the wijk list, one wijk, wijk data
 * by name or by user, and the WijkCijfers rows. Each call reads one JSON body through
 * System.Net.Http.Json; a non-success status throws HttpRequestException, and relative routes
 * resolve against the client's BaseAddress. String arguments pass through Uri.EscapeDataString, so
 * spaces or an ampersand stay inside one query value, and a null argument throws
 * ArgumentNullException before any request goes out.
 */
using System.Net.Http.Json;

namespace RennoLia.Shared.Services
{
    public class AADataService
    {
        private readonly HttpClient http;

        public AADataService(HttpClient http) => this.http = http;

        public async Task<AAData> GetAAData()
        {
            return await http.GetFromJsonAsync<AAData>("api/AAData/counts");
        }

        public async Task<List<Wijken>> GetWijken()
        {
            return await http.GetFromJsonAsync<List<Wijken>>("wijk/WijkData");
        }

        public async Task<Wijken> GetWijk(int wijkId)
        {
            return await http.GetFromJsonAsync<Wijken>("wijk/WijkData/" + wijkId);
        }

        public async Task<WijkData> GetWijkData(string wijkNaam)
        {
            // Example: wijkNaam "Oud West" becomes the query wijk=Oud%20West.
            return await http.GetFromJsonAsync<WijkData>("api/wijkdata?wijk=" + Uri.EscapeDataString(wijkNaam));
        }

        public async Task<WijkData> GetWijkDataForUser(string uid)
        {
            return await http.GetFromJsonAsync<WijkData>("api/wijkdata/user?uid=" + Uri.EscapeDataString(uid));
        }

        public async Task<List<WijkCijfers>> GetWijkMisdaadCijfers(string uid)
        {
            return await http.GetFromJsonAsync<List<WijkCijfers>>("api/wijkcijfers?uid=" + Uri.EscapeDataString(uid));
        }
    }
}
