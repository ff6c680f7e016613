using System.Net.Http.Json;

namespace RennoLia.Shared.Services
{
    /// <summary>
    /// System messages for the administrators; the server passes them to the Admin hub group.
    /// </summary>
    public class SysService
    {
        private readonly HttpClient http;

        public SysService(HttpClient http) => this.http = http;

        public async Task SendSysMessage(string message)
        {
            (await http.PostAsJsonAsync("api/sys/message", message)).EnsureSuccessStatusCode();
        }
    }
}
