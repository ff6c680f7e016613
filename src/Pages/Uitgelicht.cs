/*
 * Shows the featured-news page: an optional single article chosen by the route's integer id,
 * followed by the published news articles other than that one. OnInitializedAsync loads and sorts
 * the list and sets fallback title and description texts. OnParametersSetAsync then loads the
 * chosen article when artID is not 0 and overwrites those texts. BuildRenderTree reads art,
 * nieuws, pagetitle and pagedescription. BuildHeadContent turns the same fields into description,
 * Twitter and Open Graph meta tags, so the head follows whichever article art currently holds.
 */
using RennoLia.Client.Shared;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RennoLia.Client.Pages
{
    /// <summary>
    /// Both routes map to this component. On the bare route no segment binds artID, so it keeps 0,
    /// which OnParametersSetAsync treats as no article requested.
    /// </summary>
    [Route("/berichten/uitgelicht")]
    [Route("/berichten/uitgelicht/{artID:int}")]
    public class Uitgelicht : ComponentBase
    {
        [Parameter] public int artID { get; set; }
        [Inject] private ArticleService ArticleService { get; set; }
        private string pagedescription = "LanneVik! Uitgelicht!";
        private string pagetitle = "LanneVik! - Samen maken wij Assen veilig";
        private List<RennoLia.Shared.Articles.Articles> nieuws = new List<RennoLia.Shared.Articles.Articles>();
        /// <summary>
        /// Starts as an empty instance rather than null, so the render and head code can read it
        /// before any load; with no Title, the article block is skipped. GetNewsArticle may replace
        /// it with null, and each reader of art checks for that.
        /// </summary>
        public RennoLia.Shared.Articles.Articles art = new RennoLia.Shared.Articles.Articles();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, pagetitle)));
            builder.CloseComponent();

            builder.OpenComponent<HeadContent>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildHeadContent);
            builder.CloseComponent();

            // The article block needs a loaded article with a non-empty Title, which also excludes
            // the initial empty instance.
            if (art != null && !string.IsNullOrEmpty(art.Title))
            {
                // The left-floated wrapper is emitted even when there is no teaser image, leaving
                // an empty div.
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "style", "float: left; margin-right: 10px;");
                if (!string.IsNullOrEmpty(art.TeaserImage))
                {
                    builder.OpenElement(12, "img");
                    builder.AddAttribute(13, "class", "img-fluid rounded float-md-left shadow-2-strong mr-4 mb-2");
                    builder.AddAttribute(14, "src", "/images/teasers/" + art.TeaserImage);
                    builder.AddAttribute(15, "style", "width: 100%; max-width: 480px; height: auto;");
                    builder.AddAttribute(16, "alt", art.Title);
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "container mx-auto");

                builder.OpenElement(19, "div");
                builder.OpenElement(20, "h2");
                builder.AddContent(21, art.Title);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(22, "div");
                builder.OpenElement(23, "p");
                builder.AddContent(24, art.Intro);
                builder.CloseElement();
                builder.OpenElement(25, "p");
                // The MarkupString cast makes Maintext render as HTML, while Title and Intro go
                // through AddContent as encoded text.
                builder.AddContent(26, (MarkupString)art.Maintext);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "text-left p2");
                builder.AddAttribute(29, "style", "padding-top: 10px;");
                // The share component gets an absolute URL built from the article Id.
                string shareUrl = "https://lannevik.example/berichten/uitgelicht/" + art.Id.ToString();
                builder.OpenComponent<SocialShare>(30);
                builder.AddAttribute(31, "currentUrl", shareUrl);
                builder.AddAttribute(32, "shareTitle", art.Title);
                builder.AddAttribute(33, "shareText", art.Intro);
                builder.AddAttribute(34, "hashTags", "LanneVik,Buurtveiligheid");
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "container mx-auto");
            // The service may return null; then the header, menu and list are all skipped and only
            // the empty container div renders.
            if (nieuws != null)
            {
                builder.AddMarkupContent(42,
                    "<div class=\"section-header text-center\">" +
                    "<h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Uitgelicht Assen en omstreken</h2>\r\n" +
                    "<div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n");
                builder.OpenComponent<AABerichtenMenu>(43);
                builder.AddAttribute(44, "CurrentItem", "uitgelicht");
                builder.CloseComponent();
                // Every iteration reuses sequences 45–61. Blazor allows repeated sequence numbers
                // inside a loop and, with no key set, matches the items by position.
                foreach (RennoLia.Shared.Articles.Articles article in nieuws)
                {
                    // Skips the article already shown above so it is not listed twice; when art is
                    // null, every article is listed.
                    if (art == null || article.Id != art.Id)
                    {
                        string articleLink = "/berichten/uitgelicht/" + article.Id.ToString();
                        string shareUrl = "/berichten/uitgelicht/" + article.Id.ToString();
                        string teaserPath = "/images/teasers/" + article.TeaserImage;
                        builder.OpenElement(45, "div");
                        builder.AddAttribute(46, "class", "row");
                        builder.OpenElement(47, "div");
                        builder.AddAttribute(48, "class", "col-lg-12 col-md-12 col-xs-12 p-2");
                        builder.OpenElement(49, "div");
                        builder.AddAttribute(50, "class", "team-item wow fadeInRight");
                        builder.AddAttribute(51, "data-wow-delay", "0.2s");
                        builder.OpenComponent<AANewsItemCard>(52);
                        builder.AddAttribute(53, "ArticleLink", articleLink);
                        builder.AddAttribute(54, "Category", "Lokaal nieuws!");
                        builder.AddAttribute(55, "Hashtags", "LanneVik,Buurtveiligheid");
                        builder.AddAttribute(56, "IntroText", article.Intro);
                        builder.AddAttribute(57, "ShareURL", shareUrl);
                        builder.AddAttribute(58, "Subtitle", "");
                        builder.AddAttribute(59, "TeaserPath", teaserPath);
                        builder.AddAttribute(60, "Title", article.Title);
                        builder.AddAttribute(61, "OpenInNewWindow", false);
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Writes twelve meta tags at sequences 0, 3, … 33, three numbers per AddMeta call. With
        /// art null, art?.TeaserImage and art?.Id.ToString() yield null, which string concatenation
        /// treats as empty, so the URLs end at their base path.
        /// </summary>
        private void BuildHeadContent(RenderTreeBuilder head)
        {
            string teaserUrl = "https://lannevik.example/images/teasers/" + art?.TeaserImage;
            AddMeta(head, 0, "name", "description", pagedescription);
            AddMeta(head, 3, "name", "twitter:card", teaserUrl);
            AddMeta(head, 6, "name", "twitter:site", "@site_handle");
            AddMeta(head, 9, "name", "twitter:title", pagetitle);
            AddMeta(head, 12, "name", "twitter:description", pagedescription);
            AddMeta(head, 15, "name", "twitter:creator", "LanneVik!");
            AddMeta(head, 18, "name", "twitter:image", teaserUrl);
            AddMeta(head, 21, "name", "twitter:domain", "lannevik.example");
            AddMeta(head, 24, "property", "og:title", pagetitle);
            AddMeta(head, 27, "property", "og:description", pagedescription);
            AddMeta(head, 30, "property", "og:url", "https://lannevik.example/berichten/uitgelicht/" + art?.Id.ToString());
            AddMeta(head, 33, "property", "og:image", teaserUrl);
        }

        /// <summary>
        /// Writes one meta element using sequence through sequence+2. keyAttribute is "name" for
        /// the description and Twitter tags and "property" for the Open Graph ones.
        /// </summary>
        private static void AddMeta(RenderTreeBuilder builder, int sequence, string keyAttribute, string key, string content)
        {
            builder.OpenElement(sequence, "meta");
            builder.AddAttribute(sequence + 1, keyAttribute, key);
            builder.AddAttribute(sequence + 2, "content", content);
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {

            nieuws = await ArticleService.GetNewsArticles();
            if (nieuws != null)
            {
                // Keeps only articles with Publish set. LINQ's OrderBy operators sort stably, so
                // the second OrderByDescending puts higher Pinned values first, while articles
                // with equal Pinned keep the newest-Published-first order from the first sort.
                nieuws = nieuws.Where(x => x.Publish).OrderByDescending(x => x.Published).OrderByDescending(x => x.Pinned).ToList();
            }
            // Runs before OnParametersSetAsync, so art here is normally still the initial empty
            // instance without a Title: the fallback texts are set here, and the loaded article's
            // texts there.
            if (art != null && !string.IsNullOrEmpty(art.Title))
            {
                pagetitle = art.Title;
                pagedescription = art.Intro;
            }
            else
            {
                pagetitle = "LanneVik!";
                pagedescription = "Samen maken wij Assen veilig";
            }
        }
        protected override async Task OnParametersSetAsync()
        {
            // A zero id means the bare route. art is then left unchanged, and the texts set in
            // OnInitializedAsync remain.
            if (artID != 0)
            {
                // A null result switches to the generic texts, and the page then shows no article
                // block and lists every article.
                art = await ArticleService.GetNewsArticle(artID);

                if (art != null)
                {
                    pagetitle = art.Title;
                    pagedescription = art.Intro;
                }
                else
                {
                    pagetitle = "LanneVik!";
                    pagedescription = "Samen maken wij Assen veilig";
                }
            }
        }
        protected string EncodeStuff(string input)
        {
            return System.Web.HttpUtility.UrlEncode(input);
        }
    }
}
