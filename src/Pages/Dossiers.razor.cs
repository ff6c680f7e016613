using RennoLia.Client.Shared;
using RennoLia.Shared.GezochtDossiers;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Pages
{
    /// <summary>
    /// Dossiers van het OM
    /// </summary>
    [Route("/berichten/dossiers")]
    public class Dossiers : ComponentBase
    {
        /// <summary>
        /// Service die de dossiers ophaalt
        /// </summary>
        [Inject]
        private PolDataService PolDataService { get; set; }

        /// <summary>
        /// Starts as an empty list, not null, so the first render (before loading finishes) shows
        /// an empty row instead of the "no dossiers" message. It becomes null when the load gives
        /// null, nothing or fails.
        /// </summary>
        private List<Opsporingsberichten> gezocht = new List<Opsporingsberichten>();

        /// <summary>
        /// Opbouw van de lijst met dossiers
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "services");
            builder.AddAttribute(2, "class", "section-padding");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container");
            builder.AddMarkupContent(5, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Dossiers</h2>\r\n        <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n    ");

            builder.OpenComponent<AABerichtenMenu>(6);
            builder.AddAttribute(7, "CurrentItem", "dossiers");
            builder.CloseComponent();

            // The fallback message shows only for null; the empty list before loading ends, or one
            // where every item lacks an introduction, renders an empty row with no message.
            if (gezocht == null)
            {
                builder.AddMarkupContent(8, "<div class=\"row\"><div class=\"col-md-12 col-lg-12 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.9s\"><div class=\"services-content\"><div class=\"newstitle\">Momenteel geen dossiers beschikbaar...</div></div></div></div></div>");
            }
            else
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row justify-content-center");
                foreach (var dossier in gezocht)
                {
                    // Items without an introduction are skipped entirely, title and link included.
                    if (string.IsNullOrEmpty(dossier.introductie))
                    {
                        continue;
                    }

                    // Sequence numbers stay fixed inside the loop, as Blazor requires; every
                    // dossier reuses 11 to 41, and without keys items are matched by position when
                    // the list changes.
                    builder.OpenElement(11, "div");
                    builder.AddAttribute(12, "class", "col-lg-12 col-md-12 col-xs-12 p-2");
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "team-item wow fadeInRight");
                    builder.AddAttribute(15, "data-wow-delay", "0.2s");
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "p-3");

                    // Assumes afbeeldingen is never null; a dossier with a null image list throws
                    // here and stops the render.
                    if (dossier.afbeeldingen.Count > 0)
                    {
                        foreach (var afbeelding in dossier.afbeeldingen)
                        {
                            builder.OpenElement(18, "img");
                            builder.AddAttribute(19, "class", "rounded p-2 float-md-left");
                            builder.AddAttribute(20, "style", "min-width: 180px; max-width: 200px;");
                            // One img element per image, all floated left at 180 to 200px wide
                            // ahead of the text block.
                            builder.AddAttribute(21, "src", afbeelding.url);
                            builder.AddAttribute(22, "alt", afbeelding.altText);
                            builder.CloseElement();
                        }
                    }

                    builder.OpenElement(23, "div");

                    builder.OpenElement(24, "h5");
                    builder.AddAttribute(25, "class", "p-2");
                    builder.AddContent(26, dossier.titel);
                    builder.CloseElement();
                    builder.AddMarkupContent(27, "\r\n                                ");

                    builder.OpenElement(28, "p");
                    builder.AddContent(29, dossier.publicatieDatum);
                    builder.AddContent(30, " - ");
                    builder.AddContent(31, dossier.introductie);
                    builder.CloseElement();
                    builder.AddMarkupContent(32, "    \r\n                                ");

                    // The description is added as plain text, so any HTML in it is shown encoded
                    // rather than interpreted.
                    builder.AddContent(33, dossier.omschrijving);
                    builder.AddMarkupContent(34, "\r\n                                ");

                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "text-right");
                    builder.OpenElement(37, "a");
                    // Opens the source page in a new tab; the href is taken from the data without
                    // changes.
                    builder.AddAttribute(38, "href", dossier.url);
                    builder.AddAttribute(39, "target", "_blank");
                    builder.AddAttribute(40, "class", "btn btn-common mt-3");
                    builder.AddContent(41, "Meer info");
                    builder.CloseElement();
                    builder.CloseElement();

                    // Closes, in order, the wrapper div, the p-3 div, the team-item div and the
                    // column div opened for this dossier.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            // Closes the container div and then the section opened at the top.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Inladen van de relevante xml-bestanden
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // A failure while loading leaves the list empty; an empty list then becomes null, so
            // the page shows its "no dossiers" message.
            try
            {
                gezocht = await PolDataService.GetGezochtDossiers();
            }
            catch (Exception) { }
            if (gezocht?.Count == 0) gezocht = null;
        }
    }
}
