/*
 * Code-behind for a grid of WijkBoa records, restricted to the Admin and Gemeente roles. A
 * successful per-row upload writes the file name into that row's afbeelding and PUTs the whole
 * record to api/BoaBeheer. Image deletion posts the record to api/BoaBeheer/DeleteImage and
 * reloads the grid on success. Request failures are shown as error toasts, while grid data
 * failures go only to the console.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Json;
using RennoLia.Client.Services;
using RennoLia.Shared.WijkBoaData;


namespace RennoLia.Client.Pages.Beheer;
[Authorize(Roles = "Admin,Gemeente")]
public partial class Boabeheer : ComponentBase
{
    [Inject]
    HttpClient? Http { get; set; }

    /// <summary>
    /// DeleteImage calls Refresh on this grid, so it must be set before any delete runs.
    /// </summary>
    private SfGrid<WijkBoa>? Grid { get; set; }


    private void Failure(Syncfusion.Blazor.Grids.FailureEventArgs e)
    {
        Console.WriteLine(e.Error.Message);
        Console.WriteLine(e.Error.StackTrace);
    }
    [Inject]
    ToastService? ToastService { get; set; }

    /// <summary>
    /// Set by RowSelectHandler; upload results go to the row whose uploader was used, which the
    /// uploader passes to UploadSuccessHandler.
    /// </summary>
    WijkBoa? selboa = null;
    public async Task UploadSuccessHandler(Syncfusion.Blazor.Inputs.SuccessEventArgs args, WijkBoa boa)
    {
        // A removal only clears the field in memory and sends no request, so the server keeps the
        // old name until the record is saved again.
        if (args.Operation == "remove")
        {
            boa.afbeelding = "";
            return;
        }
        // Only the bare file name is stored: uploading foto.png sets afbeelding to "foto.png".
        boa.afbeelding = args.File.Name;
        try
        {
            var response = await Http!.PutAsJsonAsync("api/BoaBeheer", boa);
            if (!response.IsSuccessStatusCode)
            {
                // The content pairs the numeric code with its enum name, e.g. "404 NotFound".
                ToastService!.ShowToast(new ToastOption { Title = "Afbeelding niet opgeslagen", Content = (int)response.StatusCode + " " + response.StatusCode, IsError = true });
            }
        }
        catch (Exception ex)
        {
            ToastService!.ShowToast(new ToastOption { Title = "Afbeelding niet opgeslagen", Content = ex.Message, IsError = true });
        }
    }
    private void OnFailureHandler(Syncfusion.Blazor.Inputs.FailureEventArgs args)
    {
    }
    public void RowSelectHandler(Syncfusion.Blazor.Grids.RowSelectEventArgs<WijkBoa> args)
    {
        this.selboa = args.Data;
    }

    protected async void DeleteImage(WijkBoa wb)
    {
        try
        {
            var response = await Http!.PostAsJsonAsync("api/BoaBeheer/DeleteImage", wb);
            if (!response.IsSuccessStatusCode)
            {
                ToastService!.ShowToast(new ToastOption { Title = "Afbeelding niet verwijderd", Content = (int)response.StatusCode + " " + response.StatusCode, IsError = true });
                return;
            }
            // The grid reloads only after a successful delete, so it shows the server's state.
            await Grid!.Refresh();
        }
        catch (Exception ex)
        {
            ToastService!.ShowToast(new ToastOption { Title = "Afbeelding niet verwijderd", Content = ex.Message, IsError = true });
        }
    }
}
