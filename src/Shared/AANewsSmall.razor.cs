/*
 * Shows a loading indicator, then two stacked blocks of news cards, local first and national
 * second, each capped at MaxItems. OnInitializedAsync pulls amber alerts, local news and national
 * news from PolDataService in that order, and turns a null news result into an empty list so the
 * loading check in BuildRenderTree can clear. BuildRenderTree walks each list and passes every
 * entry to RenderNewsItem, which picks an image and emits a nested row holding one
 * AANewsItemCardSmall. The shownCount field is shared by both loops and reset before each.
 * IsImageAvailable and EncodeStuff are standalone helpers for an HTTP status check and URL
 * encoding.
 */
using RennoLia.Shared.Services;
using RennoLia.Shared.VermistAmber;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net;
using System.Web;

namespace RennoLia.Client.Shared
{
    public class AANewsSmall : ComponentBase
    {
        /// <summary>
        /// Counter for whichever list loop is running; each loop resets it to zero first, so the
        /// two caps are counted independently.
        /// </summary>
        int shownCount = 0;
        /// <summary>
        /// This and the local list below stay null until OnInitializedAsync assigns them; after
        /// that neither is null, because a null service result is replaced with an empty list.
        /// </summary>
        private List<RennoLia.Shared.NieuwsNationaal.Nieuwsberichten> nieuwsn;
        private List<RennoLia.Shared.Nieuws.Nieuwsberichten> nieuwslokaal;
        private List<AmberAlerts> amberAlerts = new List<AmberAlerts>();

        [Inject]
        private HttpClient Http { get; set; } = null!;

        [Inject]
        private ArticleService ArticleService { get; set; } = null!;

        [Inject]
        private PolDataService PolDataService { get; set; } = null!;

        /// <summary>
        /// Maximum cards per list. The check runs after the increment and tests equality, so only 1
        /// or more caps a list; with 0 or a negative value the equality never holds and every entry
        /// is shown.
        /// </summary>
        [Parameter]
        public int MaxItems { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The lists start as null, so this spinner shows until both are loaded. It is drawn in
            // addition to the divs below, not instead of them.
            if (nieuwslokaal == null || nieuwsn == null)
            {
                builder.OpenComponent<AALoading>(0);
                builder.CloseComponent();
            }

            // Sequence numbers here are fixed literals from 1 to 19; RenderNewsItem reuses 2 to 17
            // for every item, which is allowed in a loop because each item emits the same frame
            // shape at the same source positions.
            builder.OpenElement(1, "div");
            if (nieuwslokaal != null)
            {
                shownCount = 0;
                foreach (var bericht in nieuwslokaal)
                {
                    RenderNewsItem(builder, "Lokaal nieuws!", bericht.url, bericht.introductie,
                        bericht.gebied + " - " + bericht.publicatieDatum, bericht.afbeelding.url, bericht.titel);

                    shownCount++;
                    // Example: MaxItems 3 with five local items gives cards for the first three;
                    // shownCount reaches 3 after the third card and the loop stops.
                    if (shownCount == MaxItems)
                    {
                        break;
                    }
                }
            }
            builder.CloseElement();

            builder.AddMarkupContent(18, "\r\n\r\n");

            builder.OpenElement(19, "div");
            if (nieuwsn != null)
            {
                shownCount = 0;
                foreach (var bericht in nieuwsn)
                {
                    RenderNewsItem(builder, "Nationaal nieuws!", bericht.url, bericht.introductie,
                        bericht.gebied + " - " + bericht.publicatieDatum, bericht.afbeelding.url, bericht.titel);

                    shownCount++;
                    if (shownCount == MaxItems)
                    {
                        break;
                    }
                }
            }
            builder.CloseElement();
        }

        private void RenderNewsItem(RenderTreeBuilder builder, string category, string articleLink, string introText, string subtitle, string imageUrl, string title)
        {
            // Local placeholder, used when the entry has no image URL (null or empty).
            var teaserPath = "/assets/img/pol_image.png";
            if (!string.IsNullOrEmpty(imageUrl))
            {
                // Swaps the size token in the URL for the larger one; a URL without that exact
                // substring passes through unchanged.
                teaserPath = imageUrl.Replace("w98h130", "w800h450");
            }

            // Three nested wrapper divs (row, full-width column, item) surround the card; the
            // three CloseElement calls at the end must match these three opens.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-12 col-md-12 col-xs-12 p-2");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "team-item wow fadeInRight");
            builder.AddAttribute(8, "data-wow-delay", "0.2s");

            builder.OpenComponent<AANewsItemCardSmall>(9);
            builder.AddAttribute(10, "ArticleLink", articleLink);
            builder.AddAttribute(11, "Category", category);
            // Hashtags and ShareURL are the same constants for every card; only the method
            // arguments vary per item.
            builder.AddAttribute(12, "Hashtags", "Wijkwacht,Buurtveiligheid");
            builder.AddAttribute(13, "IntroText", introText);
            builder.AddAttribute(14, "ShareURL", "/berichten/nieuws/");
            builder.AddAttribute(15, "Subtitle", subtitle);
            builder.AddAttribute(16, "TeaserPath", teaserPath);
            builder.AddAttribute(17, "Title", title);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // The three fetches run one after another, not in parallel, and the spinner stays
            // until all have finished, since the news fields are only set by the later awaits.
            amberAlerts = await PolDataService.GetAmberAlerts();

            // The ?? fallback lets the loading check clear even when the service yields nothing;
            // an empty list then renders an empty div.
            nieuwslokaal = await PolDataService.GetLocalNews() ?? new List<RennoLia.Shared.Nieuws.Nieuwsberichten>();

            nieuwsn = await PolDataService.GetNationalNews() ?? new List<RennoLia.Shared.NieuwsNationaal.Nieuwsberichten>();
        }

        public async Task<bool> IsImageAvailable(string imageUrl)
        {
            try
            {

                // Awaits the request; the response is disposed once its status is read.
                using var response = await Http.GetAsync(imageUrl);
                var statusCode = response.StatusCode;

                // Only 200 and 202 count as available; any other status, 204 included, yields
                // false.
                if ((statusCode == HttpStatusCode.OK) || (statusCode == HttpStatusCode.Accepted))
                { return true; }

                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception from the request, such as a network failure or a malformed URL,
                // becomes false instead of propagating.
                return false;
            }
        }

        protected string EncodeStuff(string input)
        {

            // Form-style encoding: spaces become "+" and reserved characters are percent-escaped,
            // for example "a b&c" becomes "a+b%26c".
            return HttpUtility.UrlEncode(input);

        }
    }
}
