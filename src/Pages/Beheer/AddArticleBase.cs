/*
 * Backs a page that creates or edits an article. On first render it fetches the teaser file list,
 * and whenever the route parameter is set to a nonzero id it switches the heading to edit mode and
 * loads that article into art. The markup binds to art, Pinned and the editor toolbar in Tools,
 * and an upload component reports through SuccessHandler, which writes the teaser image name onto
 * art. SaveArticle picks PUT or POST from art.Id and then returns to the article list through
 * Cancel.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using RennoLia.Shared.Articles;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;


namespace RennoLia.Client.Pages.Beheer
{
    public class AddArticleBase : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Heading text; it stays "Add" unless OnParametersSetAsync receives a nonzero artID.
        /// </summary>
        protected string Title = "Add";

        /// <summary>
        /// Article being edited. A fresh instance has Id 0, which SaveArticle treats as new, so it
        /// is posted rather than put.
        /// </summary>
        public Articles art = new Articles();
        public List<TeaserFile> tfiles = new List<TeaserFile>();

        public bool Pinned;

        /// <summary>
        /// Toolbar commands for the rich text editor, in display order. Each Separator entry splits
        /// the buttons into groups, so moving one regroups the toolbar.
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
                    new ToolbarItemModel() { Command = ToolbarCommand.BackgroundColor },
                    new ToolbarItemModel() { Command = ToolbarCommand.LowerCase },
                    new ToolbarItemModel() { Command = ToolbarCommand.UpperCase },
                    new ToolbarItemModel() { Command = ToolbarCommand.SuperScript },
                    new ToolbarItemModel() { Command = ToolbarCommand.SubScript },
                    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                    new ToolbarItemModel() { Command = ToolbarCommand.Formats },
                    new ToolbarItemModel() { Command = ToolbarCommand.Alignments },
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

        [Parameter]
        public int artID { get; set; }

        protected override async Task OnInitializedAsync()

        {
            // Runs once per component instance, so the teaser list is not fetched again when only
            // artID changes.
            tfiles = await Http.GetFromJsonAsync<List<TeaserFile>>("api/Article/GetTeasers");
        }

        protected override async Task OnParametersSetAsync()
        {
            // Zero means no id was given, so the blank article and the "Add" heading are kept.
            if (artID != 0)
            {
                Title = "Edit";
                art = await Http.GetFromJsonAsync<Articles>("api/Article/" + artID);
                // Pinned is copied only when an article actually came back from the request.
                if (art != null)
                {
                    Pinned = art.Pinned;
                }
            }

        }

        protected async Task SaveArticle()
        {
            // Example: an article loaded for id 5 carries Id 5 and is sent with PUT, while a new
            // one with Id 0 goes by POST. Either way the page navigates away once the request
            // completes.
            if (art.Id != 0)
            {
                await Http.PutAsJsonAsync("api/Article", art);
            }
            else
            {
                await Http.PostAsJsonAsync("api/Article", art);
            }
            Cancel();
        }

        public void Cancel()
        {
            NavigationManager.NavigateTo("/beheer/articles");
        }

        public void SuccessHandler(SuccessEventArgs args)
        {
            // The upload component reports a removal with the operation "remove", which clears the
            // teaser image. Any other operation stores only the uploaded file's name.
            if (args.Operation == "remove")
            {
                art.TeaserImage = "";
            }
            else
            {
                art.TeaserImage = args.File.Name;
            }

        }
    }
}
