/*
 * Lists articles from the API on an admin page, keeps the full set aside so a title search can
 * narrow the shown list and reset it, and holds one selected article for a delete confirmation or
 * a preview.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using RennoLia.Shared.Articles;

namespace RennoLia.Client.Pages.Beheer
{
    public class ArticleBase : ComponentBase
    {
        public List<Articles> artList = new List<Articles>();
        public List<Articles> searchArtData = new List<Articles>();
        public Articles art = new Articles();

        [Inject]
        HttpClient Http { get; set; }
        protected string SearchString { get; set; }
      

        protected override async Task OnInitializedAsync()
        {
            await GetArticles();
        }

        protected async Task GetArticles()
        {
            artList = await Http.GetFromJsonAsync<List<Articles>>("api/Article");
            // Both fields now refer to the same list; filtering gives artList a new list, so
            // searchArtData keeps every loaded article.
            searchArtData = artList;
        }

        protected void FilterArticles()
        {
            if (!string.IsNullOrEmpty(SearchString))
            {
                // This is a case-insensitive substring match on the title: a search for "NIEUW"
                // keeps a title such as "Nieuwsbrief".
                artList = searchArtData.Where(x => x.Title.IndexOf(SearchString, StringComparison.OrdinalIgnoreCase) != -1).ToList();

            }
            else
            {
                artList = searchArtData;
            }
        }
        protected void DeleteConfirm(int artID)
        {
            art = artList.FirstOrDefault(x => x.Id == artID);
        }
        protected async Task DeleteArticle(int artID)
        {
            await Http.DeleteAsync("api/Article/" + artID);
            // Reloading points both fields at the fresh list, so the shown list is unfiltered
            // again although SearchString keeps its text.
            await GetArticles();
        }
        public bool IsPreviewVisible = false;

        protected void ShowPreview(int artID)
        {
            art = artList.FirstOrDefault(x => x.Id == artID);
            IsPreviewVisible = true;
        }

        protected void ClosePreview()
        {
            IsPreviewVisible = false;
        }


    }
}
