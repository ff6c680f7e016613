/*
 * Lists the stored data entries and the search parameters per data class and city, and lets an
 * administrator edit or add those parameters in a dialog. OnInitializedAsync hides both dialogs,
 * then reads the signed-in user's coordinates before loading sites, parameters and entries. This
 * order means those coordinates are ready as defaults when a parameter is opened. EditParams and
 * AddParam fill the shared object p and show a dialog. UpdateParamData and AddParamData send p and
 * reload the parameter list, so the table shows the server's copy.
 */
using RennoLia.Shared;
using ApplicationUser = RennoLia.Shared.ApplicationUser;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;
using System.Security.Claims;

namespace RennoLia.Client.Pages.Beheer
{
    public class PolApiManagerBase : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }

        public List<PolDataParams> pList = new List<PolDataParams>();
        public List<PolDataEntry> eList = new List<PolDataEntry>();
        public List<AAParams> sList = new List<AAParams>();

        public PolDataParams p = new PolDataParams();
        public PolDataEntry e = new PolDataEntry();

        /// <summary>
        /// Both start true but are set false as the first step of OnInitializedAsync; EditParams,
        /// AddParam and CancelClick move them afterwards.
        /// </summary>
        public bool IsEditorVisible { get; set; } = true;
        public bool IsAddVisible { get; set; } = true;

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// These stay 0 when the user is not signed in; EditParams uses them as proposed
        /// coordinates.
        /// </summary>
        private double loggedinuserLat = 0;
        private double loggedinuserLon = 0;

        private string authMessage;

        protected override async Task OnInitializedAsync()
        {
            IsEditorVisible = false;
            IsAddVisible = false;

            await GetCurrentUserLatLon();

            await GetSites();
            await GetParams();
            await GetEntries();
        }

        protected string TranslateDateTime(DateTime dt)
        {
            DateTime now = System.DateTime.Now;

            double ageresult = now.Subtract(dt).TotalDays;

            // More than one day gives days to one decimal, so 36 hours reads 1.5 days; otherwise
            // it gives whole minutes, so 90 minutes reads 90, and exactly one day reads 1440
            // minutes.
            if (ageresult > 1)
            {
                return Math.Round(ageresult, 1) + " days ago";
            }
            else
            {
                ageresult = now.Subtract(dt).TotalMinutes;
                return Math.Round(ageresult) + " minutes ago";
            }
        }

        protected async Task GetCurrentUserLatLon()
        {
            var authState = await authenticationStateTask;
            var user = authState.User;

            if (user.Identity.IsAuthenticated)
            {
                // the user is auth, can perform the action

                string userUID = user.Identity.Name;
		        // prefer the sub claim as the UID when present
		        bool hasSubClaim = user.HasClaim(x => x.Type == "sub");
		        if (hasSubClaim)
		        {
                    // find it
                    Claim uid = user.FindFirst("sub");
                    if (uid != null)
                    {
                        userUID = uid.Value;
                    }
                }

                authMessage = $"{user.Identity.Name} is authenticated.";
                
                var userdets = await Http.GetFromJsonAsync<ApplicationUser.ApplicationUser>("usr/getuser?uid=" + userUID);

                // The stored coordinates use a dot decimal, whatever the browser's language.
                loggedinuserLat = Convert.ToDouble(userdets.GeoLat, System.Globalization.CultureInfo.InvariantCulture);
                // A stored "52.37" reads as 52.37 even where the browser uses a comma decimal.
                loggedinuserLon = Convert.ToDouble(userdets.GeoLon, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        protected async Task GetEntries()
        {
            // Each loader replaces its list with the server's reply and asks for a redraw, so the
            // tables refresh even during initialisation.
            eList = await Http.GetFromJsonAsync<List<PolDataEntry>>("api/getpentries");
            StateHasChanged();
        }

        protected async Task GetParams()
        {
            pList = await Http.GetFromJsonAsync<List<PolDataParams>>("api/PolDataParams");
            StateHasChanged();
        }

        protected async Task GetSites()
        {
            sList = await Http.GetFromJsonAsync<List<AAParams>>("api/Sites");
            StateHasChanged();
        }

        protected void EditParams(PolDataEntry pe)
        {
            // Parameters are keyed by the pair dataclass and cityid; no match opens the add dialog
            // with defaults. A match is copied, so a cancelled edit leaves the table as it was.
            p = pList.Where(x => x.dataclass == pe.dataclass && x.cityid == pe.cityid).Select(x => new PolDataParams { dataclass = x.dataclass, cityid = x.cityid, radius = x.radius, maxitems = x.maxitems, lat = x.lat, lon = x.lon }).FirstOrDefault();
            // With no stored pair, the add dialog opens with radius 10, maxitems 10 and the
            // signed-in user's coordinates.
            if (p == null)
            {
                p = new PolDataParams();
                p.dataclass = pe.dataclass;
                p.cityid = pe.cityid;
                p.radius = 10;
                p.maxitems = 10;
                p.lat = loggedinuserLat;
                p.lon = loggedinuserLon;

                IsAddVisible = true;
            }
            else
            {
                // if lat/lon is not set yet, use the users's setting as proposal
                if (p.lat == 0)
                {
                    p.lat = loggedinuserLat;
                }
                if (p.lon == 0)
                {
                    p.lon = loggedinuserLon;
                }
                // This is needed to startup the editing window
                IsEditorVisible = true;
            }
        }

        protected void AddParam()
        {
            // Unlike EditParams with no match, this starts from an empty object, so dataclass,
            // cityid and the coordinates are left at their defaults.
            p = new PolDataParams();
            IsAddVisible = true;
        }

        /// <summary>
        /// Only hides the dialogs; p keeps whatever was typed, and the next EditParams or AddParam
        /// replaces it.
        /// </summary>
        protected void CancelClick()
        {
            IsEditorVisible = false;
            IsAddVisible = false;
        }

        protected async Task UpdateParamData()
        {
            // The list is reloaded after the request whatever its status, and the dialog then
            // closes.
            await Http.PutAsJsonAsync("api/PolDataParams", p);
            await GetParams();
            // This is needed to hide the editing window
            IsEditorVisible = false;
        }
        
        protected async Task AddParamData()
        {
            await Http.PostAsJsonAsync("api/PolDataParams", p);
            await GetParams();
            // This is needed to hide the editing window
            IsEditorVisible = false;
            // Closes the add dialog as well, since a new parameter is entered there.
            IsAddVisible = false;
        }

    }
}
