using RennoLia.Client.Services;
using RennoLia.Shared;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;

namespace RennoLia.Client.Pages.Beheer
{
    /// <summary>
    /// Code-behind for listing, editing and adding site settings records.
    /// </summary>
    public class SitebeheerBase : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private ToastService ToastService { get; set; }

        public List<AAParams> siteList = new List<AAParams>();

        public AAParams sd = new AAParams();

        public bool IsEditorVisible { get; set; } = true;
        public bool IsAddVisible { get; set; } = true;

        protected override async Task OnInitializedAsync()
        {
            IsEditorVisible = false;
            IsAddVisible = false;

            await GetSites();
        }

        protected async Task GetSites()
        {
            siteList = await Http.GetFromJsonAsync<List<AAParams>>("api/AAData");
        }

        protected void EditSite(int cityID)
        {
            // No matching cityId leaves sd null while the editor still opens. The editor gets a copy,
            // so a cancelled edit leaves the listed site as it was.
            sd = siteList.Where(x => x.cityId == cityID).Select(x => new AAParams { cityId = x.cityId, cityName = x.cityName }).FirstOrDefault();
            // This is needed to startup the editing window
            IsEditorVisible = true;
        }

        protected void AddSite()
        {
            sd = new AAParams();
            IsAddVisible = true;
        }

        protected void CancelClick()
        {
            IsEditorVisible = false;
            IsAddVisible = false;
        }

        /// <summary>
        /// Reloads the list after saving so the table shows the server's copy, then hides the
        /// editor. A refused save shows an error and keeps the editor open.
        /// </summary>
        protected async Task UpdateSiteData()
        {
            var response = await Http.PutAsJsonAsync("api/AAData", sd);
            if (!response.IsSuccessStatusCode)
            {
                ToastService.ShowToast(new ToastOption { Title = "Site niet opgeslagen", Content = (int)response.StatusCode + " " + response.StatusCode, IsError = true });
                return;
            }
            await GetSites();
            // This is needed to hide the editing window
            IsEditorVisible = false;
        }
        
        protected async Task AddSiteData()
        {
            // POST creates a new record, while UpdateSiteData uses PUT on the same route for
            // existing ones.
            var response = await Http.PostAsJsonAsync("api/AAData", sd);
            if (!response.IsSuccessStatusCode)
            {
                ToastService.ShowToast(new ToastOption { Title = "Site niet toegevoegd", Content = (int)response.StatusCode + " " + response.StatusCode, IsError = true });
                return;
            }
            await GetSites();
            // This is needed to hide the editing window
            IsEditorVisible = false;
            IsAddVisible = false;
        }
    }
}
