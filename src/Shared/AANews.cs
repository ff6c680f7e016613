/*
 * Renders a news page with an optional full article chosen by artID, followed by three stacked
 * card lists: amber alerts, pinned articles and other articles. OnInitializedAsync loads alerts
 * and articles once and splits the published articles into pinned and unpinned lists, each ordered
 * newest first. OnParametersSetAsync reloads the detailed article whenever parameters arrive with
 * a nonzero artID. BuildRenderTree reads these fields on every render and turns each list entry
 * into an AANewsItemCard through AddNewsCard. Both article loops compare against the loaded
 * article's Id and skip the entry already shown in full above.
 */
using RennoLia.Shared.Articles;
using RennoLia.Shared.Services;
using RennoLia.Shared.VermistAmber;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Web;

namespace RennoLia.Client.Shared
{
    public class AANews : ComponentBase
    {
        /// <summary>
        /// Written as a bare attribute with no value on every element this component emits,
        /// including the wrappers added by AddNewsCard. Style rules keyed to that attribute
        /// therefore reach these elements and no others.
        /// </summary>
        private const string CssScope = "b-i3bymj6j7k";

        [Inject]
        private HttpClient Http { get; set; }

        [Parameter]
        public int artID { get; set; }

        [Parameter]
        public int MaxItems { get; set; }

        /// <summary>
        /// Both lists stay null until OnInitializedAsync finishes, and BuildRenderTree shows the
        /// loading component while either one is null. After loading, nieuws holds only unpinned
        /// published articles.
        /// </summary>
        private List<Articles> nieuws;
        private List<Articles> nieuwspinned;
        /// <summary>
        /// Starts as an empty list so a render before loading finishes has nothing to loop over.
        /// The service result then replaces it, and because that result may be null,
        /// BuildRenderTree checks for null before looping.
        /// </summary>
        private List<AmberAlerts> amberAlerts = new List<AmberAlerts>();


        protected override async Task OnInitializedAsync()
        {
            // Alerts are awaited before articles, so both article lists stay null until both
            // awaits complete. Blazor can render between the awaits, and that render shows the
            // loading component.
            amberAlerts = await PolDataService.GetAmberAlerts();
            nieuws = await ArticleService.GetNewsArticles() ?? new List<Articles>();
            if (nieuws != null)
            {
                // Example: given P (pinned, Publish true), U (unpinned, Publish true) and D
                // (unpinned, Publish false), nieuwspinned gets P, nieuws gets U, and D lands in
                // neither list. Each list is sorted newest Published first.
                nieuwspinned = nieuws.Where(x => x.Pinned == true && x.Publish).OrderByDescending(x => x.Published).ToList();
                // This line replaces nieuws with a filtered copy of itself. It must therefore run
                // after the pinned list has been taken from the full list.
                nieuws = nieuws.Where(x => x.Pinned == false && x.Publish).OrderByDescending(x => x.Published).ToList();
            }
        }

        /// <summary>
        /// Awaits the request and disposes the response. Any status other than 200 or 202, including
        /// redirects and 204, counts as unavailable, as does any exception.
        /// </summary>
        public async Task<bool> IsImageAvailable(string imageUrl)
        {
            try
            {
                using var result = await Http.GetAsync(imageUrl);
                switch (result.StatusCode)
                {
                    case System.Net.HttpStatusCode.OK:
                    case System.Net.HttpStatusCode.Accepted:
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Starts as an empty article. With artID 0, the detail block still renders from this
        /// object's default values, and both article loops compare their Ids against it.
        /// </summary>
        public Articles art = new Articles();
        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter set. An artID of 0 keeps whatever art already holds instead
            // of clearing it. If the service returns null, BuildRenderTree skips the detail block.
            if (artID != 0)
                art = await ArticleService.GetNewsArticle(artID);
        }
        /// <summary>
        /// HttpUtility.UrlEncode writes spaces as '+' and percent-escapes reserved characters, so
        /// "a b&amp;c" becomes "a+b%26c".
        /// </summary>
        protected string EncodeStuff(string input)
        {
            return HttpUtility.UrlEncode(input);
        }

        [Inject]
        private ArticleService ArticleService { get; set; }

        [Inject]
        private PolDataService PolDataService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The loading component is added in front of the rest of the tree rather than in place
            // of it. The three list containers below therefore still render, empty, beneath it.
            if (nieuws == null || nieuwspinned == null)
            {
                builder.OpenComponent<AALoading>(0);
                builder.CloseComponent();
            }

            // Title and Intro are added as text and get HTML-encoded. Maintext is cast to
            // MarkupString and inserted as raw HTML.
            if (art != null)
            {
                // Sequence numbers are fixed literals tied to their position in the code, and the
                // renderer uses them to match elements between renders. They must keep increasing
                // through this method and must not be computed at runtime.
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "mx-auto");
                builder.AddAttribute(3, CssScope);
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "newstitle");
                builder.AddAttribute(6, CssScope);
                builder.AddContent(7, art.Title);
                builder.CloseElement();
                builder.AddMarkupContent(8, "\r\n        ");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, CssScope);
                builder.OpenElement(11, "p");
                builder.AddAttribute(12, CssScope);
                builder.AddContent(13, art.Intro);
                builder.CloseElement();
                builder.AddMarkupContent(14, "\r\n            ");
                builder.OpenElement(15, "p");
                builder.AddAttribute(16, CssScope);
                builder.AddContent(17, (MarkupString)art.Maintext);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "mx-auto");
            builder.AddAttribute(20, CssScope);
            if (amberAlerts != null)
            {
                foreach (var alert in amberAlerts)
                {
                    // Fallback teaser used when an alert has no small image. Otherwise the image
                    // Uri's original text is passed through unchanged.
                    string teaser = "https://jalvavel-alert.example/assets/img/amber-alert.svg";
                    if (alert.Message.Media.SmallImage != null)
                        teaser = alert.Message.Media.SmallImage.OriginalString;

                    // Every alert in the loop uses sequence 21. AddNewsCard wraps each card in a
                    // region, so its inner numbers 0 to 19 don't collide with this method's
                    // numbers. Alert cards link to an external page and open in a new window,
                    // while article cards open in the same window.
                    AddNewsCard(builder, 21,
                        "https://www.politie.nl/amberalert",
                        "Amber Alert!",
                        "AmberAlert,Vermist,JalvavelAlert,Buurtveiligheid",
                        alert.Message.Description,
                        "https://jalvavel-alert.example/berichten/vermissingen/",
                        teaser,
                        alert.Message.Title + " " + alert.Message.DescriptionExt,
                        true);
                }
            }
            builder.CloseElement();
            builder.AddMarkupContent(40, "\r\n\r\n");

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "mx-auto");
            builder.AddAttribute(43, CssScope);
            if (nieuwspinned != null)
            {
                foreach (var item in nieuwspinned)
                {
                    // Skips the article already shown in full. For example, with artID 7, the
                    // pinned article with Id 7 gets no card here.
                    if (item.Id != art.Id)
                    {
                        // The share URL is an absolute address built from the Id. The teaser path
                        // appends TeaserImage to the fixed teasers folder.
                        AddNewsCard(builder, 44,
                            "/berichten/uitgelicht/" + item.Id,
                            "Belangrijk!",
                            "JalvavelAlert,Buurtveiligheid",
                            item.Intro,
                            "https://jalvavel-alert.example/berichten/uitgelicht/" + item.Id,
                            "https://jalvavel-alert.example/images/teasers/" + item.TeaserImage,
                            item.Title,
                            false);
                    }
                }
            }
            builder.CloseElement();
            builder.AddMarkupContent(64, "\r\n\r\n");

            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "mx-auto");
            builder.AddAttribute(67, CssScope);
            if (nieuws != null)
            {
                foreach (var item in nieuws)
                {
                    if (item.Id != art.Id)
                    {
                        // Identical to the pinned card except for the category label and the
                        // sequence number 68.
                        AddNewsCard(builder, 68,
                            "/berichten/uitgelicht/" + item.Id,
                            "Jalvavel-Alert!",
                            "JalvavelAlert,Buurtveiligheid",
                            item.Intro,
                            "https://jalvavel-alert.example/berichten/uitgelicht/" + item.Id,
                            "https://jalvavel-alert.example/images/teasers/" + item.TeaserImage,
                            item.Title,
                            false);
                    }
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one card: three wrapper divs around an AANewsItemCard. Card parameters are named
        /// with nameof, so renaming a card property breaks the build instead of failing at render
        /// time. OpenRegion gives the inner sequence numbers their own scope, which lets every
        /// caller reuse 0 to 19.
        /// </summary>
        private void AddNewsCard(RenderTreeBuilder builder, int sequence, string link, string category, string hashtags,
            string intro, string shareUrl, string teaser, string title, bool openInNewWindow)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-lg-12 col-md-12 col-xs-12 p-2");
            builder.AddAttribute(5, CssScope);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "team-item wow fadeInRight");
            builder.AddAttribute(8, "data-wow-delay", "0.2s");
            builder.AddAttribute(9, CssScope);
            builder.OpenComponent<AANewsItemCard>(10);
            builder.AddAttribute(11, nameof(AANewsItemCard.ArticleLink), link);
            builder.AddAttribute(12, nameof(AANewsItemCard.Category), category);
            builder.AddAttribute(13, nameof(AANewsItemCard.Hashtags), hashtags);
            builder.AddAttribute(14, nameof(AANewsItemCard.IntroText), intro);
            builder.AddAttribute(15, nameof(AANewsItemCard.ShareURL), shareUrl);
            // Always empty here, so each card renders an empty subtitle paragraph.
            builder.AddAttribute(16, nameof(AANewsItemCard.Subtitle), "");
            builder.AddAttribute(17, nameof(AANewsItemCard.TeaserPath), teaser);
            builder.AddAttribute(18, nameof(AANewsItemCard.Title), title);
            builder.AddAttribute(19, nameof(AANewsItemCard.OpenInNewWindow), openInNewWindow);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // Pairs with the OpenRegion above and must come after all three wrapper elements are
            // closed.
            builder.CloseRegion();
        }
    }
}
