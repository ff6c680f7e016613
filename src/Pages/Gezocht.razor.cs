using RennoLia.Client.Shared;
using RennoLia.Shared.Gezocht;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Pages
{
    /// <summary>
    /// Berichten van alledaagse politie informatie
    /// </summary>
    [Route("/berichten/gezocht")]
    public class Gezocht : ComponentBase
    {

        /// <summary>
        /// Service die de opsporingsberichten en gezochte personen ophaalt
        /// </summary>
        [Inject]
        private PolDataService PolDataService { get; set; }

        /// <summary>
        /// Empty until loaded; the same null check in the render decides between the list and the
        /// "no messages" text.
        /// </summary>
        private List<Opsporingsberichten> gezocht = new List<Opsporingsberichten>();
        /// <summary>
        /// Loaded together with the notices but not used in the render.
        /// </summary>
        private List<RennoLia.Shared.Gezochtpersonen.Opsporingsberichten> gezochtp = new List<RennoLia.Shared.Gezochtpersonen.Opsporingsberichten>();

        /// <summary>
        /// Opbouw van de lijst met opsporingsberichten
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Opsporingsberichten Assen en omstreken</h2>\r\n    <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n");

            builder.OpenComponent<AABerichtenMenu>(1);
            builder.AddAttribute(2, "CurrentItem", "gezocht");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container mx-auto");

            // Null (an empty or failed load) shows the fallback; the empty list held until the
            // load ends gives an empty section.
            if (gezocht != null)
            {
                builder.OpenElement(6, "section");
                builder.AddAttribute(7, "id", "services");
                builder.AddAttribute(8, "class", "section-padding");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "container");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "row");

                foreach (var bericht in gezocht)
                {
                    if (string.IsNullOrEmpty(bericht.introductie))
                    {
                        continue;
                    }

                    // Image URLs are passed to AANewsItem as one comma-separated string with a
                    // trailing comma, e.g. two images "a.jpg" and "b.jpg" give "a.jpg,b.jpg,".
                    // With no images it stays "".
                    string teaserImages = "";
                    if (bericht.afbeeldingen != null && bericht.afbeeldingen.Count > 0)
                    {
                        foreach (var afbeelding in bericht.afbeeldingen)
                        {
                            teaserImages = teaserImages + afbeelding.url + ",";
                        }
                    }

                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "col");
                    // Sequence numbers 13 to 20 repeat for every notice, so items are matched by
                    // position when the list changes.
                    builder.OpenComponent<AANewsItem>(15);
                    builder.AddAttribute(16, "detailsURL", bericht.url);
                    builder.AddAttribute(17, "headingText", bericht.titel);
                    builder.AddAttribute(18, "introText", bericht.introductie);
                    builder.AddAttribute(19, "teaserImageURL", teaserImages);
                    builder.AddAttribute(20, "timestampText", bericht.publicatieDatum);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Inside the mx-auto container but outside the section used by the list.
                builder.AddMarkupContent(21, "<div class=\"row justify-content-center\"><div class=\"col-md-12 col-lg-12 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.9s\"><div class=\"services-content\"><div class=\"newstitle\">Momenteel geen berichten beschikbaar...</div></div></div></div></div>");
            }

            // Closes the container div opened before the branch, so it is closed on both paths.
            builder.CloseElement();
        }

        /// <summary>
        /// Inladen van de relevante xml-bestanden
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The persons list is requested only after the notices succeed; if the first call
            // throws, neither is updated. Notices left empty, loaded or not, become null, so the
            // page shows its "no messages" text.
            try
            {
                gezocht = await PolDataService.GetOpsporingsBerichten();
                gezochtp = await PolDataService.GetGezochtPersonen();

            }
            catch (Exception) { }
            if (gezocht?.Count == 0) gezocht = null;

        }
    }
}
