/*
 * Shows a stored newsletter as the server renders it and lets the user mail a test copy to an
 * address of their choice. When the nbID parameter is set, OnParametersSetAsync fetches the
 * preview text and the newsletter record. SendPreview posts that record to the test-mailing
 * endpoint, with the typed address held in TargetData. Cancel returns to the newsletter list, and
 * Verzenden opens the send page for the same nbID.
 */
using RennoLia.Client.Services;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using RennoLia.Shared;

namespace RennoLia.Client.Pages.Beheer
{
    public class NieuwsbriefPreviewBase : ComponentBase
    {
        [Inject]
        private ToastService ToastService { get; set; }

        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Parameter]
        public int nbID { get; set; }

        public string nbBody = "";

        public Nieuwsbrief nb = new Nieuwsbrief();

        protected override async Task OnInitializedAsync()
        {
        }

        protected override async Task OnParametersSetAsync()
        {
            // An nbID of 0 means no newsletter is chosen, so nothing is fetched and both fields
            // keep their empty defaults.
            if (nbID != 0)
            {
                try
                {
                    nbBody = await Http.GetStringAsync($"api/Nieuwsbrief/preview/{nbID}");

                    nb = await Http.GetFromJsonAsync<Nieuwsbrief>($"api/Nieuwsbrief/{nbID}");
                    // TargetData is reused on this page as the test address the user enters, so
                    // the stored value is cleared here; SendPreview refuses to send while it is
                    // empty.
                    nb.TargetData = "";
                }
                catch (Exception)
                {
                    // Either request failing lands here with one toast; if only the second fails,
                    // nbBody already holds the new preview while nb keeps its previous value.
                    ToastService.ShowToast(new ToastOption { Title = "Preview niet geladen!", Content = "Fout opgetreden bij het laden van de nieuwsbrief!", IsError = true });
                }
            }
        }

        protected async Task SendPreview()
        {
            if (string.IsNullOrEmpty(nb.TargetData))
            {
                ToastService.ShowToast(new ToastOption { Title = "Preview niet verzonden!", Content = "Graag een valide e-mail adres invullen!", IsError = true });
            }
            else
            {
                // The success toast shows only when the server accepts the request.
                var response = await Http.PostAsJsonAsync($"api/Nieuwsbrief/SendTestMailing", nb);
                if (response.IsSuccessStatusCode)
                {
                    ToastService.ShowToast(new ToastOption { Title = "Preview verzonden", Content = "We hebben de nieuwsbrief ter controle aan " + nb.TargetData + " verzonden!", IsError = false });
                }
                else
                {
                    ToastService.ShowToast(new ToastOption { Title = "Preview niet verzonden!", Content = "Fout opgetreden bij het verzenden van de testmailing!", IsError = true });
                }

            }
        }

        public void Cancel()
        {
            NavigationManager.NavigateTo($"/beheer/nieuwsbrief");
        }

        public void Verzenden()
        {
            NavigationManager.NavigateTo($"/beheer/nieuwsbriefverzenden/{nbID}");
        }

    }
}
