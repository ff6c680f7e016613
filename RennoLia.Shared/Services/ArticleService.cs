/*
 * Reads articles from api/Article: the whole list, or one article by id. Apart from the 404 case,
 * a failing status throws HttpRequestException in both calls, through GetFromJsonAsync for the
 * list and EnsureSuccessStatusCode for one article.
 */
using System.Net.Http.Json;

namespace RennoLia.Shared.Services
{
    public class ArticleService
    {
        private readonly HttpClient http;

        public ArticleService(HttpClient http) => this.http = http;

        public async Task<List<Articles.Articles>> GetNewsArticles()
        {
            return await http.GetFromJsonAsync<List<Articles.Articles>>("api/Article");
        }

        public async Task<Articles.Articles> GetNewsArticle(int artID)
        {
            // An unknown id (404) is no article, not a fault: the callers show the list instead.
            var response = await http.GetAsync("api/Article/" + artID);
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound) return null;
            return await response.EnsureSuccessStatusCode().Content.ReadFromJsonAsync<Articles.Articles>();
        }
    }
}
