using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using RennoLia.Shared;

namespace RennoLia.Client.Pages.Beheer
{
    /// <summary>
    /// Code-behind for the street-to-district and alert-group mapping page; numitems is the row
    /// count the page shows, maxitems the default page size.
    /// </summary>
    public class GroupMapbeheerBase : ComponentBase
    {
        public List<AddressMappings> amList = new List<AddressMappings>();
        public AddressMappings am = new AddressMappings();
        public List<Wijken> wkList = new List<Wijken>();
        public List<AlertGroepen> agList = new List<AlertGroepen>();
        public bool IsEditorVisible { get; set; } = true;
        public bool IsAddEditorVisible { get; set; } = true;
        protected int rowIndex;
        protected int numitems, maxitems;
        public List<AddressMappings> searchData = new List<AddressMappings>();
        protected string adderrorcode;
        [Inject]

        HttpClient Http { get; set; }
        protected string SearchString { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Set before loading, because GetAddressMappings copies it into numitems.
            maxitems = 20;
            IsEditorVisible = false;
            IsAddEditorVisible = false;
            // The names the table looks up come first: a render between the loads (when a load
            // finishes at once) must not meet mappings without their wijken and groups.
            await GetWijken();
            await GetWaGroups();
            await GetAddressMappings();
        }
        protected async Task GetAddressMappings()
        {
            amList = await Http.GetFromJsonAsync<List<AddressMappings>>("address/GroupMap");
            searchData = amList;
            // An unfiltered list shows maxitems rows (20), not the full count.
            numitems = maxitems;
        }

        protected void EditMapping(int mapID)
        {
            // Edits a copy, so the table shows the changes only once the PUT is saved and a cancelled
            // edit leaves the listed mapping as it was.
            am = amList.Where(x => x.MappingId == mapID).Select(x => new AddressMappings { MappingId = x.MappingId, WijkId = x.WijkId, AlertGroepId = x.AlertGroepId, StraatNaam = x.StraatNaam }).FirstOrDefault();
            IsEditorVisible = true;
        }
        protected void CancelClick()
        {
            IsEditorVisible = false;
            IsAddEditorVisible = false;
        }
        protected async Task UpdateMappingData()
        {
            await Http.PutAsJsonAsync("address/GroupMap", am);
            await GetAddressMappings();
            IsEditorVisible = false;
        }
        protected async Task AddMappingData()
        {
            await Http.PostAsJsonAsync("address/GroupMap", am);
            await GetAddressMappings();
            IsAddEditorVisible = false;
        }
        protected async Task GetWijken()
        {
            wkList = await Http.GetFromJsonAsync<List<Wijken>>("wijk/WijkData");
        }
        protected async Task GetWaGroups()
        {
            agList = await Http.GetFromJsonAsync<List<AlertGroepen>>("wa/GroupMap");
        }
        protected string LookupWijkNaam(int wId)
        {
            var wijkNaam = "";
            // An int never turns into an empty string, so this check always passes; an unknown id
            // gives no name and leaves the cell empty.
            if (!string.IsNullOrEmpty(wId.ToString()))
            {
                wijkNaam = wkList.Where(x => x.wijkId == wId).FirstOrDefault()?.wijkNaam;
            }

            return wijkNaam;
        }

        protected string LookupWaNaam(int gId)
        {
            var groepNaam= "";
            if (!string.IsNullOrEmpty(gId.ToString()))
            {
                // Same as the district lookup: an unknown group id leaves the cell empty.
                groepNaam= agList.Where(x => x.GroepId == gId).FirstOrDefault()?.GroepNaam;
            }

            return groepNaam;
        }

        protected void AddMapping()
        {
            // A fresh object, so the add form does not change the mapping that was last edited or
            // selected.
            am = new AddressMappings(); 
            IsAddEditorVisible = true;
        }

            protected void FilterMappings()
        {
            if(!string.IsNullOrEmpty(SearchString))
            {
                amList = searchData.Where(x => x.StraatNaam.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) != -1).ToList();
                // A filtered list shows all of its matches, for example 35 matches give 35 rows
                // rather than the 20-row default.
                numitems = amList.Count;
            }
            else
            {
                amList = searchData;
                numitems = maxitems;
            }
        }
        protected void DeleteConfirm(int mpID)
        {
            am = amList.FirstOrDefault(x => x.MappingId == mpID);
        }
        protected async Task DeleteMapping(int mpID)
        {
            // The delete goes to "wa/WA/", while loading and saving use "address/GroupMap".
            await Http.DeleteAsync("wa/WA/" + mpID);
            await GetAddressMappings();
        }
    }
}
