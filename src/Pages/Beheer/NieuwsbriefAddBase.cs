/*
 * Base for the page that creates or edits a newsletter. After the article list loads, a non-zero
 * nbID loads the stored newsletter and splits its comma-separated Articles into five slots,
 * selArt1 to selArt5. Syncfusion dropdown handlers copy a chosen article's Id into its slot. Save
 * joins the filled slots back into that list, POSTs a new newsletter or PUTs an existing one to
 * api/Nieuwsbrief, and returns to /beheer/nieuwsbrief only after a success status. The Tools list
 * sets the rich text editor's buttons and their order.
 */
using RennoLia.Client.Services;
using RennoLia.Shared.Articles;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;
using System.Net.Http.Json;

namespace RennoLia.Client.Pages.Beheer
{
    public class NieuwsbriefAddBase : ComponentBase
    {
        /// <summary>
        /// Heading text that changes to Edit once OnParametersSetAsync loads an existing
        /// newsletter.
        /// </summary>
        protected string Title = "Add";
        /// <summary>
        /// The newsletter being edited; it starts with Id 0, which Save treats as new, and in edit
        /// mode it is replaced by the fetched record.
        /// </summary>
        public RennoLia.Shared.Nieuwsbrief nb = new RennoLia.Shared.Nieuwsbrief();
        public List<RennoLia.Shared.Articles.Articles> artList = new List<RennoLia.Shared.Articles.Articles>();
        /// <summary>
        /// Enum.GetNames returns the member names in value order: Allemaal, Wijk, gebruiker.
        /// </summary>
        public string[] targettypes = Enum.GetNames(typeof(RennoLia.Shared.Nieuwsbrief.TargetTypes));
        /// <summary>
        /// The chosen target type; Save copies it into nb.TargetType just before sending.
        /// </summary>
        public RennoLia.Shared.Nieuwsbrief.TargetTypes ddlVal { get; set; }
        /// <summary>
        /// Used directly for the api/Nieuwsbrief and api/Article routes; a failing GET through it
        /// throws.
        /// </summary>
        [Inject]
        HttpClient Http { get; set; }
        /// <summary>
        /// Route parameter for the newsletter id; 0 means a new newsletter.
        /// </summary>
        [Parameter]
        public int nbID { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Shows the error toast when the server refuses a save.
        /// </summary>
        [Inject]
        private ToastService ToastService { get; set; }

        public bool Pinned;
        /// <summary>
        /// Five article slots, each holding an article Id as text, or null or empty when unused;
        /// Save keeps only the filled slots, in slot order.
        /// </summary>
        public string selArt1;
        public string selArt2;
        public string selArt3;
        public string selArt4;
        public string selArt5;
        /// <summary>
        /// Toolbar buttons for the Syncfusion rich text editor from left to right; the Separator
        /// entries split the buttons into groups.
        /// </summary>
        public List<ToolbarItemModel> Tools = new List<ToolbarItemModel>()
          {
            new ToolbarItemModel() { Command = ToolbarCommand.Bold },
            new ToolbarItemModel() { Command = ToolbarCommand.Italic },
            new ToolbarItemModel() { Command = ToolbarCommand.Underline },
            new ToolbarItemModel() { Command = ToolbarCommand.StrikeThrough },
            new ToolbarItemModel() { Command = ToolbarCommand.FontName },
            new ToolbarItemModel() { Command = ToolbarCommand.FontSize },
            new ToolbarItemModel() { Command = ToolbarCommand.FontColor },
            new ToolbarItemModel() { Command=ToolbarCommand.BackgroundColor},
            new ToolbarItemModel() { Command = ToolbarCommand.LowerCase },
            new ToolbarItemModel() { Command = ToolbarCommand.UpperCase },
            new ToolbarItemModel() { Command = ToolbarCommand.SuperScript },
            new ToolbarItemModel() { Command = ToolbarCommand.SubScript },
            new ToolbarItemModel() { Command = ToolbarCommand.Separator },
            new ToolbarItemModel() { Command = ToolbarCommand.Formats },
            new ToolbarItemModel() { Command = ToolbarCommand.Alignments},
            new ToolbarItemModel() { Command = ToolbarCommand.OrderedList },
            new ToolbarItemModel() { Command = ToolbarCommand.UnorderedList },
            new ToolbarItemModel() { Command = ToolbarCommand.Outdent },
            new ToolbarItemModel() { Command = ToolbarCommand.Indent },
            new ToolbarItemModel() { Command = ToolbarCommand.Separator },
            new ToolbarItemModel() { Command = ToolbarCommand.CreateLink },
            new ToolbarItemModel() { Command = ToolbarCommand.Image },
            new ToolbarItemModel() { Command = ToolbarCommand.CreateTable },
            new ToolbarItemModel() { Command = ToolbarCommand.Separator },
            new ToolbarItemModel() { Command = ToolbarCommand.ClearFormat },
            new ToolbarItemModel() { Command = ToolbarCommand.Print },
            new ToolbarItemModel() { Command = ToolbarCommand.SourceCode },
            new ToolbarItemModel() { Command = ToolbarCommand.FullScreen },
            new ToolbarItemModel() { Command = ToolbarCommand.Separator },
            new ToolbarItemModel() { Command = ToolbarCommand.Undo },
            new ToolbarItemModel() { Command = ToolbarCommand.Redo }


            };
        /// <summary>
        /// Blazor runs OnParametersSetAsync only after this task completes, so the article choices
        /// exist before any stored selection is applied.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            await GetArticles();
            // OnParametersSetAsync sets ddlVal again, and in edit mode it replaces this with the
            // stored TargetType.
            ddlVal = RennoLia.Shared.Nieuwsbrief.TargetTypes.Allemaal;
        }
        protected override async Task OnParametersSetAsync()
        {
            // Reset on every parameter change, so a new newsletter starts with Allemaal.
            ddlVal = RennoLia.Shared.Nieuwsbrief.TargetTypes.Allemaal;
            if (nbID != 0)
            {
                Title = "Edit";
                // GetFromJsonAsync throws on a failing status such as 404, so an unknown id ends
                // this call with an exception instead of an empty form.
                nb = await Http.GetFromJsonAsync<RennoLia.Shared.Nieuwsbrief>("api/Nieuwsbrief/" + nbID);
                string[] sel_arts;
                // Articles must be non-null here. Example: "12,7" splits into ["12","7"], giving
                // selArt1 "12" and selArt2 "7" while slots 3 to 5 keep their values; an empty
                // string yields one empty element, so selArt1 becomes empty.
                sel_arts = nb.Articles.Split(',');
                for (int i = 0; i < sel_arts.Length; i++)
                {
                    // Index i fills slot i+1; a sixth id or any later one matches no branch and is
                    // dropped.
                    if (i == 0)
                    {
                        selArt1 = sel_arts[i];
                    }
                    if (i == 1)
                    {
                        selArt2 = sel_arts[i];

                    }
                    if (i == 2)
                    {
                        selArt3 = sel_arts[i];

                    }
                    if (i == 3)
                    {
                        selArt4 = sel_arts[i];

                    }
                    if (i == 4)
                    {
                        selArt5 = sel_arts[i];

                    }
                }
                // The stored target type replaces the Allemaal default.
                ddlVal = nb.TargetType;
            }
        }
        /// <summary>
        /// Reads the same api/Article route that ArticleService.GetNewsArticles uses, replacing
        /// artList with the result.
        /// </summary>
        protected async Task GetArticles()
        {
            artList = await Http.GetFromJsonAsync<List<RennoLia.Shared.Articles.Articles>>("api/Article");
        }
        protected async Task Save()
        {
            // Example: slots "12", empty, "7" build "12,7," here, which becomes "12,7" after the
            // trim; empty slots leave no gap.
            string newarticles = "";
            if (!string.IsNullOrEmpty(selArt1))
            {
                newarticles = newarticles + selArt1+",";
            }
            if (!string.IsNullOrEmpty(selArt2))
            {
                newarticles = newarticles + selArt2+",";
            }
            if (!string.IsNullOrEmpty(selArt3))
            {
                newarticles = newarticles + selArt3+",";
            }
            if (!string.IsNullOrEmpty(selArt4))
            {
                newarticles = newarticles + selArt4+",";
            }
            if (!string.IsNullOrEmpty(selArt5))
            {
                newarticles = newarticles  + selArt5+",";
            }
            // TrimEnd removes the trailing comma; with no filled slots the result is an empty
            // string.
            nb.Articles = newarticles.TrimEnd(',');
            nb.TargetType = ddlVal;
            // Set only for a new newsletter, so editing keeps the creation time and log.
            if (nb.Id == 0)
            {
                // DateTime.Now is the local time of the machine running this component.
                nb.DateCreated = DateTime.Now;
                nb.Log = "Nieuwsbrief aangemaakt";
            }
            HttpResponseMessage response;
            // The Id chooses the verb on the same route: PUT updates an existing record and POST
            // creates one.
            if (nb.Id != 0)
            {
                response = await Http.PutAsJsonAsync("api/Nieuwsbrief", nb);
            }
            else
            {
                response = await Http.PostAsJsonAsync("api/Nieuwsbrief", nb);
            }

            // Goes back to the list once the server has stored it; otherwise the page stays with
            // the user's changes and says so.
            if (!response.IsSuccessStatusCode)
            {
                ToastService.ShowToast(new ToastOption { Title = "Nieuwsbrief niet opgeslagen!", Content = "Fout opgetreden bij het opslaan van de nieuwsbrief!", IsError = true });
                return;
            }
            // Reached only after a success status, so the form is left only once the newsletter
            // has been stored.
            Cancel();


        }
        /// <summary>
        /// forceLoad false keeps the navigation inside the running Blazor app instead of reloading
        /// the whole page.
        /// </summary>
        public void Cancel()
        {
            NavigationManager.NavigateTo("/beheer/nieuwsbrief", forceLoad: false);
        }

        /// <summary>
        /// Handler for the first article dropdown; the other four handlers do the same for their
        /// own slots.
        /// </summary>
        public void art1ChangeHandler(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Articles> args)
        {
            // ItemData is null when the selection is cleared; the bound value has then already
            // emptied the slot.
            if (args.ItemData != null)
            {
                // Example: choosing the article with Id 12 sets selArt1 to "12", the text form
                // that Save joins into Articles.
                selArt1 = args.ItemData.Id.ToString();
            }
        }
        /// <summary>
        /// Same as art1ChangeHandler, for slot 2.
        /// </summary>
        public void art2ChangeHandler(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Articles> args)
        {
            if (args.ItemData != null)
            {
                selArt2 = args.ItemData.Id.ToString();
            }
        }
        /// <summary>
        /// Same as art1ChangeHandler, for slot 3.
        /// </summary>
        public void art3ChangeHandler(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Articles> args)
        {
            if (args.ItemData != null)
            {
                selArt3 = args.ItemData.Id.ToString();
            }
        }
        /// <summary>
        /// Same as art1ChangeHandler, for slot 4.
        /// </summary>
        public void art4ChangeHandler(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Articles> args)
        {
            if (args.ItemData != null)
            {
                selArt4 = args.ItemData.Id.ToString();
            }
        }
        /// <summary>
        /// Same as art1ChangeHandler, for slot 5, the last slot Save reads.
        /// </summary>
        public void art5ChangeHandler(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Articles> args)
        {
            if (args.ItemData != null)
            {
                selArt5 = args.ItemData.Id.ToString();
            }
        }
        public void SuccessHandler(SuccessEventArgs args)
        {
        }
    }



}
