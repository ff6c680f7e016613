/*
 * Client calls for members: one user fetched by uid, two integer counts, and a POST that returns a
 * bool. The GET calls throw HttpRequestException on a failing status.
 */
using System.Net.Http.Json;

namespace RennoLia.Shared.Services
{
    public class AAUserService
    {
        private readonly HttpClient http;

        public AAUserService(HttpClient http) => this.http = http;

        public async Task<ApplicationUser.ApplicationUser> GetUser(string uid)
        {
            return await http.GetFromJsonAsync<ApplicationUser.ApplicationUser>("usr/getuser?uid=" + Uri.EscapeDataString(uid));
        }

        public async Task<bool> WaReAddRequest(string uid)
        {
            // The uid travels as a JSON string in the request body rather than in the query, and
            // the reply body is read as a JSON bool.
            var response = await http.PostAsJsonAsync("api/users/wareaddrequest", uid);
            return await response.Content.ReadFromJsonAsync<bool>();
        }

        public async Task<int> CountWaitingToBeAdded()
        {
            return await http.GetFromJsonAsync<int>("api/users/countwaiting");
        }

        public async Task<int> CountAddressProblems()
        {
            return await http.GetFromJsonAsync<int>("api/users/countaddressproblems");
        }
    }
}
