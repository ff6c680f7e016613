using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Json;
using System.Net.Http;
using RennoLia.Shared;
using RennoLia.Shared.WijkBoaData;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using System.Text.Json;


namespace RennoLia.Client.Pages.Beheer;
[Authorize(Roles = "Admin,Gemeente")]
public partial class Boabeheer : ComponentBase
{
    [Inject]
    HttpClient? Http { get; set; }

    private SfGrid<WijkBoa>? Grid { get; set; }


    private void Failure(Syncfusion.Blazor.Grids.FailureEventArgs e)
    {
        Console.WriteLine(e.Error.Message);
        Console.WriteLine(e.Error.StackTrace);
    }
    /// <summary>
    /// Set by RowSelectHandler; upload results are written to whichever row was last selected, not
    /// necessarily the row whose uploader was used.
    /// </summary>
    WijkBoa? selboa = null;
    public void UploadSuccessHandler(Syncfusion.Blazor.Inputs.SuccessEventArgs args)
    {
        // A removal only clears the file name locally; no update is sent to the server.
        if (args.Operation == "remove")
        {
            selboa!.afbeelding = "";
            return;
        }
        var fileName = args.File.Name;
        selboa!.afbeelding = fileName;
        // Stores the uploaded file name on the officer record so the grid can build the image path
        // from it.
        Http!.PutAsJsonAsync("api/BoaBeheer", selboa);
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
        await Http!.PostAsJsonAsync("api/BoaBeheer/DeleteImage", wb);
        // Reloads the grid rows so the default image appears after deletion.
        await Grid!.Refresh();
    }
}
