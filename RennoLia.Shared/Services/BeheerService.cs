/*
 * Reads the schedule monitor rows, one ScheduleMonitor per entry, from api/beheer/schedulemonitor;
 * a failing status throws.
 */
using System.Net.Http.Json;

namespace RennoLia.Shared.Services
{
    public class BeheerService
    {
        private readonly HttpClient http;

        public BeheerService(HttpClient http) => this.http = http;

        public async Task<List<ScheduleMonitor>> GetScheduleMonitor()
        {
            return await http.GetFromJsonAsync<List<ScheduleMonitor>>("api/beheer/schedulemonitor");
        }
    }
}
