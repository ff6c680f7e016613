using RennoLia.Client.Services;
using RennoLia.Shared;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;

namespace RennoLia.Client.Pages.Beheer;
public class AlertGroepenBeheerBase : ComponentBase
{
    [Inject] private HttpClient Http { get; set; }
    [Inject] private ToastService ToastService { get; set; }
    public List<AlertGroepen> agList = new();
    public AlertGroepen ag = new();
    protected int rowIndex;
    
    protected int numitems;
    protected int maxitems;
    protected string adderrorcode;
    // Editor & Update
    public bool IsEditorVisible { get; set; } = true;
    public bool IsAddEditorVisible { get; set; } = true;
    // Filter
    public List<AlertGroepen> searchData = new();
    protected string SearchString { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // This is set before loading because GetAlertGroepen copies it into numitems.
        maxitems = 20;
        IsEditorVisible = false;
        IsAddEditorVisible = false;
        await GetAlertGroepen();
    }
    protected async Task GetAlertGroepen()
    {
        agList = await Http.GetFromJsonAsync<List<AlertGroepen>>("wa/GroupMap");
        // Filter 'searchData' lijst voorzien van data.
        if (agList != null)
        {
            // Both names point to the same list here. Filtering later builds a new list for
            // agList, so searchData keeps the full unfiltered set.
            searchData = agList;
            numitems = maxitems;
        }
    }

    // Beheeracties
    protected void EditAlertGroep(int id)
    {
        {
            // The editor binds to a copy of this list item, so edits show in the list only after
            // the PUT and a cancelled edit leaves it as it was. It is null when no group has the id.
            ag = agList.Where(x => x.GroepId == id).Select(x => new AlertGroepen { GroepId = x.GroepId, GroepNaam = x.GroepNaam, PolygonData = x.PolygonData }).FirstOrDefault();

            IsEditorVisible = true;
        }
        
    }
    protected void CancelClick()
    {
        IsEditorVisible = false;
        IsAddEditorVisible = false;
    }

    protected async Task UpdateAlertGroepData()
    {

        await Http.PutAsJsonAsync("api/WA", ag);
        // The reload replaces agList with the server state, which also drops any active filter.
        await GetAlertGroepen();
        IsEditorVisible = false;
    }

    protected async Task AddAlertGroepData()
    {

        await Http.PostAsJsonAsync("api/WA", ag);
        await GetAlertGroepen();
        IsAddEditorVisible = false;
    }

    protected void AddAlertGroep()
    {
        // A new object keeps the add editor from changing the group last edited or selected for
        // delete.
        ag = new AlertGroepen();
        IsAddEditorVisible = true;
    }

    // Parameterloos, werkt op 'agList' wat dan echt gefilterd wordt. 
    protected void FilterAlertGroepen()
    {
        if (!string.IsNullOrEmpty(SearchString))
         {
             // This is a case-insensitive substring match on GroepNaam. numitems follows the
             // number of hits.
             agList = searchData.Where(x => x.GroepNaam.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) != -1).ToList();
             numitems = agList.Count;
         }
        else
         {
             agList = searchData;
             numitems = maxitems;
         }
    }

    // header van delete dialoog en dan opvragen van de gegevens
    protected void DeleteConfirm(int id)
    {
        ag = agList.FirstOrDefault(x => x.GroepId == id);
    }

    // dan de acutele delete via deze
    protected async Task DeleteAlertGroep(int id)
    {
        // A refused delete or a failed delete or reload shows an error; the list then stays as it
        // was.
        try
        {
            var response = await Http.DeleteAsync("api/WA/" + id);
            if (!response.IsSuccessStatusCode)
            {
                ToastService.ShowToast(new ToastOption { Title = "Fout bij verwijderen", Content = (int)response.StatusCode + " " + response.StatusCode, IsError = true });
                return;
            }
            await GetAlertGroepen();
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(new ToastOption { Title = "Fout bij verwijderen", Content = ex.Message, IsError = true });
        }
    }
}
