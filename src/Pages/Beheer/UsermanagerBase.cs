/*
 * Backs the participant manager page by fetching either the full user list or a search result from
 * the server. The result is kept in allUsers, and the shown usrList is derived from it through the
 * two filter flags. The selected user in aau is shared by the map, details, delete and
 * check-request dialogs, and each of them looks it up in allUsers by id. nau holds only the user
 * being added. Saving, deleting and a successful add all end by reloading through GetUsers, which
 * also clears the search text.
 */
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http.Json;

namespace RennoLia.Client.Pages.Beheer
{
    /// <summary>
    /// Code-behind for the participant manager: loads and searches the users, filters them on
    /// approvals or extra info, and handles the details, check request, add and delete dialogs.
    /// </summary>
    public class UsermanagerBase : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private AAUserService AAUserService { get; set; }

        public IEnumerable<ApplicationUser> usrList;
        /// <summary>
        /// The last unfiltered list received from the server; ApplyFilters reads it, and every
        /// dialog looks its user up here, so a user hidden by a filter is still found.
        /// </summary>
        private List<ApplicationUser> allUsers = new List<ApplicationUser>();

        protected string SearchString { get; set; }
        /// <summary>
        /// Status line: ApplyFilters sets it to the shown count, and the resync and check-request
        /// actions overwrite it until the next filter change or reload.
        /// </summary>
        public string msg = "";

        public bool showApprovals = false;
        public bool showExtraInfo = false;

        public ApplicationUser aau = new ApplicationUser();
        public ApplicationUser nau = new ApplicationUser();
        public IEnumerable<UserNotes> usrNotes;
        public IEnumerable<uRole> userRoles;

        public bool IsMapviewerVisible { get; set; }
        public bool IsControleVerzoekVisible { get; set; }
        public bool IsAddUserVisible { get; set; }

        public string ControleBericht = "";
        public string adderrorcode = "";

        protected override async Task OnInitializedAsync()
        {
            await GetUsers();
        }

        protected async Task GetUsers()
        {
            // Clearing the search text keeps the box in line with the full list that follows;
            // saves, deletes and adds reload through here too, so they also drop any search.
            SearchString = "";
            ShowUsers(await Http.GetFromJsonAsync<List<ApplicationUser>>("usr/getusers"));
        }

        protected async Task SearchUsers()
        {
            // A null search text is sent as empty, and escaping keeps spaces or an ampersand from
            // breaking the query; for example "van Dijk" goes out as van%20Dijk.
            ShowUsers(await Http.GetFromJsonAsync<List<ApplicationUser>>("usr/searchusers?s=" + Uri.EscapeDataString(SearchString ?? "")));
        }

        protected async Task CatchEnter(KeyboardEventArgs e)
        {
            // Only the Enter key starts a search, so typing alone sends nothing to the server.
            if (e.Key == "Enter")
            {
                await SearchUsers();
            }
        }

        private void ShowUsers(List<ApplicationUser> users)
        {
            // New data replaces the unfiltered list and the current filters are applied again, so
            // a checked filter stays in effect across searches and reloads.
            allUsers = users;
            ApplyFilters();
        }

        /// <summary>
        /// The filter checkboxes' click runs before their bound value is stored, so each toggles
        /// its own flag here and the binder then stores the same value.
        /// </summary>
        protected void showOnlyApprovals()
        {
            showApprovals = !showApprovals;
            ApplyFilters();
        }

        protected void showOnlyExtraInfo()
        {
            showExtraInfo = !showExtraInfo;
            ApplyFilters();
        }

        private void ApplyFilters()
        {
            IEnumerable<ApplicationUser> users = allUsers;
            // The filters stack. With both on, a user is shown only when JoinedWA is false and
            // ExtraInfo is non-empty. Take three users: joined with no info, not joined with info,
            // and not joined with no info. Only the second one remains.
            if (showApprovals)
            {
                users = users.Where(u => !u.JoinedWA);
            }
            if (showExtraInfo)
            {
                users = users.Where(u => !string.IsNullOrEmpty(u.ExtraInfo));
            }
            // Materialised so the count below and later renders don't run the filters over
            // allUsers again.
            usrList = users.ToList();
            msg = usrList.Count() + " deelnemers";
        }

        protected async Task uJoinedWA(ApplicationUser user)
        {
            // The flag is flipped on the listed object itself, so the row shows the new value at
            // once. The PUT then sends that whole user, and no reload follows.
            user.JoinedWA = !user.JoinedWA;
            await Http.PutAsJsonAsync("usr/updateuser", user);
        }

        protected async Task uResyncWA(ApplicationUser user)
        {
            // The user is marked as not joined and the message is set only when the service
            // reports success; otherwise nothing on the page changes.
            if (await AAUserService.WaReAddRequest(user.Id))
            {
                user.JoinedWA = false;
                msg = user.FirstName + " " + user.LastName + " wordt opnieuw aan de WhatsApp groep toegevoegd";
            }
        }

        protected void ViewMap(string uid)
        {
            aau = allUsers.FirstOrDefault(x => x.Id == uid);
            IsMapviewerVisible = true;
        }

        protected void CloseMap()
        {
            IsMapviewerVisible = false;
        }

        protected async Task ShowUserDetails(string uid)
        {
            aau = allUsers.FirstOrDefault(x => x.Id == uid);
            // Notes and roles are fetched one after the other by user id and kept for the details
            // dialog; UpdateUser later sends this same userRoles list back.
            usrNotes = await Http.GetFromJsonAsync<List<UserNotes>>("usr/getnotes?uid=" + uid);
            userRoles = await Http.GetFromJsonAsync<List<uRole>>("usr/getroles?uid=" + uid);
            // The page starts this without waiting for it, so it renders the notes and roles itself.
            StateHasChanged();
        }

        protected async Task UpdateUser(string uid)
        {
            // The edited aau is saved first and the roles second, and the list is reloaded only
            // after both; the uid argument, not aau, decides whose roles are set.
            await Http.PutAsJsonAsync("usr/updateuser", aau);
            await Http.PutAsJsonAsync("usr/setroles?uid=" + uid, userRoles);
            await GetUsers();
        }

        protected async Task DeleteConfirm(string uid)
        {
            aau = allUsers.FirstOrDefault(x => x.Id == uid);
            // Unlike the details dialog, only the notes are loaded here, not the roles.
            usrNotes = await Http.GetFromJsonAsync<List<UserNotes>>("usr/getnotes?uid=" + uid);
            StateHasChanged();
        }

        /// <summary>
        /// The coordinator choice of the delete dialog travels with the request.
        /// </summary>
        protected async Task DeleteUser(string uid)
        {
            await Http.DeleteAsync("usr/deleteuser?uid=" + uid + "&coordinator=" + aau.IsCoordinator);
            await GetUsers();
        }

        protected void ControleVersoek()
        {
            // The HTML text is built from the selected user's name, address and phone at the
            // moment the dialog opens. Later changes to aau don't alter it; only a new call
            // rebuilds it.
            ControleBericht = "<p>Beste " + aau.FirstName + ",</p><p>Wilt u uw gegevens controleren? Wij hebben genoteerd: "
                + aau.StreetName + " " + aau.HouseNumber + ", " + aau.PostCode + " " + aau.City + ", telefoon " + aau.PhoneNumber + ".</p>";
            IsControleVerzoekVisible = true;
        }

        protected void CloseControleVerzoek()
        {
            IsControleVerzoekVisible = false;
        }

        protected async Task ControleVersoekVersturen()
        {
            // Whatever ControleBericht holds at send time is posted as a JSON string for aau.Id.
            // The response isn't read, and the status line names the user by NormalizedEmail.
            await Http.PostAsJsonAsync("usr/controleverzoek?uid=" + aau.Id, ControleBericht);
            msg = "Controleverzoek verstuurd aan " + aau.NormalizedEmail;
            IsControleVerzoekVisible = false;
        }

        protected void ShowAddUser()
        {
            // A fresh object and a cleared error each time, so a cancelled or failed earlier add
            // leaves nothing in the new dialog.
            nau = new ApplicationUser();
            adderrorcode = "";
            IsAddUserVisible = true;
        }

        protected void CloseAddUser()
        {
            IsAddUserVisible = false;
        }

        protected async Task addUser()
        {
            var response = await Http.PostAsJsonAsync("usr/adduser", nau);
            if (!response.IsSuccessStatusCode)
            {
                // On failure the server's response body becomes the shown error, and the dialog
                // stays open with what was entered; only success closes it and reloads the list.
                adderrorcode = await response.Content.ReadAsStringAsync();
                return;
            }
            IsAddUserVisible = false;
            await GetUsers();
        }
    }
}
