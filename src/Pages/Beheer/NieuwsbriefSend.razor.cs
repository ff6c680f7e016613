/*
 * Lets the user pick who receives a stored newsletter, shows how many users that choice resolves
 * to, and sends it. On start the district picker is filled from AADataService with one entry per
 * neighbourhood, and the newsletter named by nbID is loaded with its target type. The picker
 * handlers and tDataChanged write the choice into userList as one comma-joined string. Continue
 * turns that string into the recipient list udList and a summary, and enables sending. SendMailing
 * then stores udList on the server before asking it to send the newsletter, so Continue must run
 * first.
 */
using RennoLia.Client.Services;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using System.Net;
using RennoLia.Shared;
using Syncfusion.Blazor.DropDowns;
using RennoLia.Shared.Services;

namespace RennoLia.Client.Pages.Beheer
{
    public class NieuwsbriefSendBase : ComponentBase
    {
        [Inject]
        private ToastService ToastService { get; set; }

        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public AADataService AADataService { get; set; }

        [Parameter]
        public int nbID { get; set; }

        public Nieuwsbrief nb = new Nieuwsbrief();

        /// <summary>
        /// Enum member names, in declaration order, for the target-type dropdown.
        /// </summary>
        public string[] targettypes = Enum.GetNames(typeof(Nieuwsbrief.TargetTypes));

        public string SummaryText;

        /// <summary>
        /// Only Continue sets this to false, and SendMailing sets it back to true, so each send
        /// needs a fresh Continue.
        /// </summary>
        public bool senddisabled = true;

        protected SfMultiSelect<string[], WijkDetails> DoelgroepSelectObj;

        public string[] SelectedWijkList { get; set; } = new string[] { };
        public List<WijkDetails> WijkLijst = new List<WijkDetails>();
        /// <summary>
        /// Sent in the recipient routes as True or False through bool.ToString; it is true only
        /// until OnInitializedAsync finishes.
        /// </summary>
        protected bool rolCoordinatoren = true;
        public bool allSelected = false;

        /// <summary>
        /// The current selection as one comma-separated string, or "all" after Continue picks every
        /// user; Continue copies it into nb.TargetData.
        /// </summary>
        public string userList = "";

        public bool debugMode = false;

        public Nieuwsbrief.TargetTypes ddlVal { get; set; }

        /// <summary>
        /// Recipients found by the last Continue; SendMailing posts this list and clears it once
        /// the server answers.
        /// </summary>
        private List<MailRecipient> udList = new List<MailRecipient>();

        public void WijkSelectCloseHandler(ClosedEventArgs args)
        {
            // A null selection leaves userList as it was; selecting "A" and "B" gives "A,B".
            if (SelectedWijkList != null)
            {
                userList = string.Join(',', SelectedWijkList);
            }
        }

        public void WijkSelectClearedHandler()
        {
            if (SelectedWijkList != null)
            {
                userList = string.Join(',', SelectedWijkList);
            }
            else
            {
                // A null selection after clearing empties userList, unlike the close handler,
                // which then keeps it.
                userList = "";
            }
        }

        protected override async Task OnInitializedAsync()
        {
            await BuildWijkSelectionDataAsync();
            await base.OnInitializedAsync();
            rolCoordinatoren = false;
        }

        private async Task BuildWijkSelectionDataAsync()
        {
            List<Wijken> wijken = await AADataService.GetWijken();
            // A null result leaves WijkLijst empty, so the picker offers nothing.
            if (wijken != null)
            {
                foreach (Wijken w in wijken)
                {
                    if (!string.IsNullOrEmpty(w.wijkBuurten))
                    {
                        // A wijk whose wijkBuurten is "Noord,Zuid" yields two entries sharing its
                        // name and id; one with no buurten gets a single entry with Buurt
                        // "onbekend".
                        string[] buurten = w.wijkBuurten.Split(',');
                        foreach (string buurt in buurten)
                        {
                            WijkLijst.Add(new WijkDetails { Wijk = w.wijkNaam, Buurt = buurt, ID = w.wijkId });
                        }
                    }
                    else
                    {
                        WijkLijst.Add(new WijkDetails { Wijk = w.wijkNaam, Buurt = "onbekend", ID = w.wijkId });
                    }
                }
            }
        }

        protected void SelectedAllhandler(SelectAllEventArgs<WijkDetails> args)
        {
            this.allSelected = args.IsChecked;
        }

        /// <summary>
        /// Replaces the selection string wholesale with whatever the caller passes, which Continue
        /// then reads as the target list.
        /// </summary>
        protected void tDataChanged(string arg)
        {
            this.userList = arg;
        }

        public bool IsMapviewerVisible { get; set; }

        public bool IsSummaryVisible { get; set; }


        protected void ViewMap()
        {
            this.IsMapviewerVisible = true;
            this.StateHasChanged();
        }

        protected void CloseMap()
        {
            this.IsMapviewerVisible = false;
        }

        protected void ViewSummary()
        {
            this.IsSummaryVisible = true;
        }

        protected void CloseSummary()
        {
            IsSummaryVisible = false;
        }

        /// <summary>
        /// async void: the caller cannot await this, so a failed request is caught here and shown
        /// as an error.
        /// </summary>
        protected async void SendMailing()
        {
            // Turned off before the first request, so the button cannot start a second send while
            // this one runs; it stays off afterwards until the next Continue.
            senddisabled = true;

            try
            {
                // set recipients list; the mailing is not sent when it is not stored
                (await Http.PostAsJsonAsync($"api/Nieuwsbrief/setmailingtarget/", udList)).EnsureSuccessStatusCode();

                // Only a 200 OK counts as sent and any other status shows the error text; both
                // cases clear the selection and the recipient list and close the summary.
                var message = await Http.PostAsJsonAsync($"api/Nieuwsbrief/SendMailing", nb);
                if (message != null)
                {
                    if (message.StatusCode == HttpStatusCode.OK)
                    {
                        SummaryText = "Nieuwsbrief verzonden";
                        ToastService.ShowToast(new ToastOption { Title = "Preview verzenden", Content = SummaryText, IsError = false });
                    }
                    else
                    {
                        SummaryText = "Fout opgetreden bij het verzenden van de nieuwsbrief!";
                        ToastService.ShowToast(new ToastOption { Title = "Preview verzenden", Content = SummaryText, IsError = true });
                    }
                    userList = "";
                    udList.Clear();
                    CloseSummary();
                }
            }
            catch (Exception)
            {
                // A failed request, including a refused recipient list, ends here; userList and
                // udList are kept as they were.
                SummaryText = "Fout opgetreden bij het verzenden van de nieuwsbrief!";
                ToastService.ShowToast(new ToastOption { Title = "Preview verzenden", Content = SummaryText, IsError = true });
            }
            // Needed because nothing awaits this method, so the component does not redraw by
            // itself once it finishes.
            StateHasChanged();
        }

        protected override async Task OnParametersSetAsync()
        {
            // The target type defaults to Wijk and is replaced by the stored one when a newsletter
            // is loaded.
            ddlVal = Nieuwsbrief.TargetTypes.Wijk;

            if (nbID != 0)
            {
                nb = await Http.GetFromJsonAsync<Nieuwsbrief>($"api/Nieuwsbrief/{nbID}");

                this.ddlVal = nb.TargetType;
            }
        }

        public void ChangeTargetType(ChangeEventArgs<Nieuwsbrief.TargetTypes, string> args)
        {
            // Switching type discards the previous selection and the select-all flag, and copies
            // the bound dropdown value into nb, so Continue acts on the new type.
            this.userList = "";
            this.allSelected = false;
            this.nb.TargetType = ddlVal;

            if (DoelgroepSelectObj != null)
            {
                DoelgroepSelectObj.ClearAsync();
            }
        }

        protected async Task Continue()
        {
            // Continue is ignored while the map viewer is open.
            if (this.IsMapviewerVisible) return;
            IsSummaryVisible = true;
            nb.TargetData = userList;

            // A fresh list each time, so recipients from an earlier Continue never carry over.
            udList = new List<MailRecipient>();

            // Allemaal or select-all takes every user through the "all" route and skips the
            // per-district loop below.
            if (allSelected || nb.TargetType == Nieuwsbrief.TargetTypes.Allemaal)
            {
                List<MailRecipient>? users = await Http.GetFromJsonAsync<List<MailRecipient>>($"api/Nieuwsbrief/getusersforhood/{nb.Id}/all/{rolCoordinatoren.ToString()}");
                        
                if (users != null)
                    udList.AddRange(users);

                // Counts udList, which holds no users when the server returns no list.
                SummaryText = "Nieuwsbrief '" + nb.NewsSubject + "' aan '" + udList.Count + "' gebruikers versturen?";

                this.userList = "all";
                this.senddisabled = false;
            }
            else
            {
                if (string.IsNullOrEmpty(nb.TargetData))
                {
                    SummaryText = "Geen gebruiker doelgroep gedefinieerd.";
                    senddisabled = true;
                }                
                else if (nb.TargetType == Nieuwsbrief.TargetTypes.gebruiker)
                {
                    // In gebruiker mode the whole userList goes into a single request path as it
                    // stands, still comma-separated.
                    List<MailRecipient>? users = await Http.GetFromJsonAsync<List<MailRecipient>>($"api/Nieuwsbrief/getusers/{nb.Id}/{this.userList}/{rolCoordinatoren.ToString()}");
                    
                    if (users != null)
                        udList.AddRange(users);
                }
                else if (nb.TargetType == Nieuwsbrief.TargetTypes.Wijk)
                {
                    // One request per selected value; a user matched by several values is added
                    // once only, so the count and the mailing hold each user once.
                    string[] wijklist = nb.TargetData.Split(',');
                    
                    foreach (string w in wijklist)
                    {
                        List<MailRecipient> users = await Http.GetFromJsonAsync<List<MailRecipient>>($"api/Nieuwsbrief/getusersforhood/{nb.Id}/{w}/{rolCoordinatoren.ToString()}");
                        if (users != null)
                            udList.AddRange(users.Where(u => !udList.Any(r => r.uid == u.uid)));
                    }
                }

                if (udList.Count > 0)
                {
                    SummaryText = "Nieuwsbrief '" + nb.NewsSubject + "' aan '" + udList.Count + "' gebruikers versturen?";
                    this.senddisabled = false;

                    // A wijk selection stays in userList, as a later Continue reads it as buurt
                    // names; picked users are replaced by the resolved uids.
                    if (nb.TargetType == Nieuwsbrief.TargetTypes.gebruiker)
                        this.userList = JoinUids(udList);
                }
                else
                {
                    SummaryText = "Geen gebruikers voor de geselecteerde doelgroep gevonden.";
                    this.senddisabled = true;
                }
            }
        }

        /// <summary>
        /// Joins uids with commas and drops the trailing one: uids 5 and 9 build "5,9,", trimmed to
        /// "5,9"; an empty list gives an empty string.
        /// </summary>
        private string JoinUids(List<MailRecipient> mList)
        {
            string list = "";
            foreach (MailRecipient m in mList)
            {
                list += m.uid + ",";
            }

            return list.TrimEnd(',');
        }

        public void Cancel()
        {
            NavigationManager.NavigateTo($"/beheer/nieuwsbrief");
        }

        /// <summary>
        /// One picker row: the wijk's id and name with a single buurt, so a wijk appears once per
        /// buurt.
        /// </summary>
        public class WijkDetails
        {
            public int ID { get; set; }
            public string Wijk { get; set; }
            public string Buurt { get; set; }
        }
    }
}
