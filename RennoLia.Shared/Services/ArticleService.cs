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
            return await http.GetFromJsonAsync<Articles.Articles>("api/Article/" + artID);
        }
    }
}
