using RennoLia.Client.Services;
using RennoLia.Shared;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using static System.Collections.Specialized.BitVector32;

namespace RennoLia.Client.Pages.Beheer
{
    /// <summary>
    /// Code-behind for listing, editing and adding site settings records.
    /// </summary>
    public class SitebeheerBase : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }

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
            var sitedata = await Http.GetFromJsonAsync<List<AAParams>>("api/AAData");            
            siteList = sitedata;
        }

        protected void EditSite(int cityID)
        {
            // No matching cityId leaves sd null while the editor still opens.
            sd = siteList.FirstOrDefault(x => x.cityId == cityID);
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
        /// editor.
        /// </summary>
        protected async Task UpdateSiteData()
        {
            await Http.PutAsJsonAsync("api/AAData", sd);
            await GetSites();
            // This is needed to hide the editing window
            IsEditorVisible = false;
        }
        
        protected async Task AddSiteData()
        {
            // POST creates a new record, while UpdateSiteData uses PUT on the same route for
            // existing ones.
            await Http.PostAsJsonAsync("api/AAData", sd);
            await GetSites();
            // This is needed to hide the editing window
            IsEditorVisible = false;
            IsAddVisible = false;
        }
    }
}
