/*
 * Manages a list of newsletters for admins: it loads them from the API, remembers one for a delete
 * confirmation, and reloads the list after a delete.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;

namespace RennoLia.Client.Pages.Beheer
{
    public class NieuwsbriefBase : ComponentBase
    {
        public List<RennoLia.Shared.Nieuwsbrief> nbList = new List<RennoLia.Shared.Nieuwsbrief>();
        public RennoLia.Shared.Nieuwsbrief nb = new RennoLia.Shared.Nieuwsbrief();
        [Inject]
        private HttpClient Http { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await GetNieuwsbrieven();

        }
        protected async Task GetNieuwsbrieven()
        {
            nbList = await Http.GetFromJsonAsync<List<RennoLia.Shared.Nieuwsbrief>>("api/Nieuwsbrief");
        }
        protected void DeleteConfirm(int nbID)
        {
            // Holds the newsletter the confirmation shows; an id not in the list gives null.
            nb = nbList.FirstOrDefault(x => x.Id == nbID);
        }
        protected async Task Delete(int nbID)
        {
            await Http.DeleteAsync("api/Nieuwsbrief/" + nbID);
            // Reloads so that the deleted item leaves the list.
            await GetNieuwsbrieven();
        }
    }
}
