/*
 * Shows police news for Assen and its surroundings. OnInitializedAsync asks PolDataService for
 * national and local items and writes the two list fields; BuildRenderTree only reads them. It
 * renders a card for each local item, then one for each national item, all inside one container. A
 * fixed header and the AABerichtenMenu, with nieuws marked current, sit above the container. A
 * render before loading finishes sees the empty initial lists. When loading leaves both lists
 * null, one placeholder message stands in the container instead.
 */
using RennoLia.Client.Shared;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LocalNewsItem = RennoLia.Shared.Nieuws.Nieuwsberichten;
using NationalNewsItem = RennoLia.Shared.NieuwsNationaal.Nieuwsberichten;

namespace RennoLia.Client.Pages
{
    [Route("/berichten/nieuws")]
    public class Berichten_Nieuws : ComponentBase
    {
        [Inject]
        private PolDataService PolDataService { get; set; }

        /// <summary>
        /// Starting as empty lists rather than null keeps the placeholder hidden while loading is
        /// still in progress.
        /// </summary>
        private List<LocalNewsItem> nieuws = new List<LocalNewsItem>();
        private List<NationalNewsItem> nieuwsn = new List<NationalNewsItem>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Nieuwsberichten Assen en omstreken</h2>\r\n    <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n");

            builder.OpenComponent<AABerichtenMenu>(1);
            builder.AddAttribute(2, "CurrentItem", "nieuws");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container mx-auto");

            if (nieuws != null)
            {
                foreach (var item in nieuws)
                {
                    // Every card gets the same share path, the list page itself, not a per-article
                    // address.
                    string sharelink = "/berichten/nieuws/";
                    string teaserimage = "/assets/img/pol_image.png"; // default starting point
                    // Both fields are joined as their string forms. For example, gebied "Assen"
                    // gives "Assen - " followed by the publication date.
                    string subtitle = item.gebied + " - " + item.publicatieDatum;

                    if (!String.IsNullOrEmpty(item.afbeelding.url))
                    {
                        // Rewrites the token w98h130 to w800h450, so .../w98h130/a.jpg becomes
                        // .../w800h450/a.jpg. A URL without that token is used unchanged.
                        teaserimage = item.afbeelding.url.Replace("w98h130", "w800h450");
                    }

                    // Each item is wrapped in row, column and animated item divs. Inside a loop
                    // the same sequence numbers repeat, which Blazor expects, and with no @key
                    // items are matched by position.
                    builder.OpenElement(6, "div");
                    builder.AddAttribute(7, "class", "row");
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "col-lg-12 col-md-12 col-xs-12 p-2");
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "team-item wow fadeInRight");
                    builder.AddAttribute(12, "data-wow-delay", "0.2s");
                    // AANewsItemCard receives everything as attributes. Category is the only
                    // literal that differs from the card in the national loop.
                    builder.OpenComponent<AANewsItemCard>(13);
                    builder.AddAttribute(14, "ArticleLink", item.url);
                    builder.AddAttribute(15, "Category", "Lokaal nieuws!");
                    builder.AddAttribute(16, "Hashtags", "AssenAlert,Buurtveiligheid");
                    builder.AddAttribute(17, "IntroText", item.introductie);
                    builder.AddAttribute(18, "ShareURL", sharelink);
                    builder.AddAttribute(19, "Subtitle", subtitle);
                    builder.AddAttribute(20, "TeaserPath", teaserimage);
                    builder.AddAttribute(21, "Title", item.titel);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            if (nieuwsn != null)
            {
                foreach (var itemn in nieuwsn)
                {
                    string sharelink = "/berichten/nieuws/";
                    string teaserimage = "/assets/img/pol_image.png"; // default starting point
                    string subtitle = itemn.gebied + " - " + itemn.publicatieDatum;

                    if (!String.IsNullOrEmpty(itemn.afbeelding.url))
                    {
                        teaserimage = itemn.afbeelding.url.Replace("w98h130", "w800h450");
                    }

                    // The national loop uses its own sequence range, 22 to 37, so its frames are
                    // never matched with those of the local loop, 6 to 21.
                    builder.OpenElement(22, "div");
                    builder.AddAttribute(23, "class", "row");
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "col-lg-12 col-md-12 col-xs-12 p-2");
                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "team-item wow fadeInRight");
                    builder.AddAttribute(28, "data-wow-delay", "0.2s");
                    builder.OpenComponent<AANewsItemCard>(29);
                    builder.AddAttribute(30, "ArticleLink", itemn.url);
                    builder.AddAttribute(31, "Category", "Nationaal nieuws!");
                    builder.AddAttribute(32, "Hashtags", "AssenAlert,Buurtveiligheid");
                    builder.AddAttribute(33, "IntroText", itemn.introductie);
                    builder.AddAttribute(34, "ShareURL", sharelink);
                    builder.AddAttribute(35, "Subtitle", subtitle);
                    builder.AddAttribute(36, "TeaserPath", teaserimage);
                    builder.AddAttribute(37, "Title", itemn.titel);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // The message appears only when both lists are null: after a load that left both
            // empty, or failed. The two empty lists of the first render give an empty container.
            if (nieuws == null && nieuwsn == null)
            {
                // Sequence 38 comes after both loop ranges, so it cannot collide with their
                // frames.
                builder.AddMarkupContent(38, "<div class=\"row\"><div class=\"col-md-12 col-lg-12 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.9s\"><div class=\"services-content\"><div class=\"newstitle\">Momenteel geen berichten beschikbaar...</div></div></div></div></div>");
            }

            // Closes the container opened at sequence 4, which is present even when no cards are
            // shown.
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once when the component starts. After it returns, on success or after a swallowed
        /// exception, the component renders again with the new field values.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            try
            {
                // National news is fetched first. If that call throws, the local fetch is skipped
                // and both lists keep their earlier values; a list left empty becomes null below.
                nieuwsn = await PolDataService.GetNationalNews();
                nieuws = await PolDataService.GetLocalNews();
            }
            catch (Exception)
            {
            }
            // The ?. leaves a null returned by the service as null and also turns a zero count
            // into null, so both cases reach the placeholder check.
            if (nieuws?.Count == 0) nieuws = null;
            if (nieuwsn?.Count == 0) nieuwsn = null;
        }
    }
}
