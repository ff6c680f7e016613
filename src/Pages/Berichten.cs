/*
 * Serves the /berichten landing page as one fixed block of HTML: a section header and six cards,
 * each linking by icon and by title to a page under berichten/. Nothing is fetched and no state is
 * kept, so every render produces identical output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Pages
{
    /// <summary>
    /// The route is absolute, but the card links in the markup are relative. A browser resolves
    /// each one, such as berichten/nieuws, against the document's base URL.
    /// </summary>
    [Route("/berichten")]
    public class Berichten : ComponentBase
    {
        /// <summary>
        /// Cards appear in this string's order, not in the order of their data-wow-delay values
        /// (0.3s, 1.5s, 0.9s, 1.2s, 0.6s, 1.8s). Blazor does not read those attributes or the wow
        /// classes; they reach the DOM as written. The \r\n and space runs between tags stay in the
        /// output as literal whitespace.
        /// </summary>
        private const string Markup =
            "<section id=\"services\" class=\"section-padding\"><div class=\"container\"><div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Berichten</h2>\r\n" +
            "          <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n" +
            "        <div class=\"row\"><div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.3s\"><div class=\"icon\"><a href=\"berichten/nieuws\"><i class=\"fa fa-newspaper\"></i></a></div>\r\n" +
            "              <div class=\"services-content\"><h3><a href=\"berichten/nieuws\">Nieuwsberichten</a></h3>\r\n" +
            "                <p>Politie berichten van Assen en omstreken</p></div></div></div>\r\n" +
            "          \r\n" +
            "          \r\n" +
            "          <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"1.5s\"><div class=\"icon\"><a href=\"berichten/uitgelicht#\"><i class=\"fa fa-user-shield\"></i></a></div>\r\n" +
            "              <div class=\"services-content\"><h3><a href=\"berichten/uitgelicht#\">Uitgelicht!</a></h3>\r\n" +
            "                <p>Graag extra aandacht voor uitgelichte en actuele onderwerpen gevraagd!</p></div></div></div>\r\n" +
            "\r\n" +
            "          \r\n" +
            "          <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.9s\"><div class=\"icon\"><a href=\"berichten/gezocht\"><i class=\"fa fa-id-card\"></i></a></div>\r\n" +
            "              <div class=\"services-content\"><h3><a href=\"berichten/gezocht\">Gezochte personen</a></h3>\r\n" +
            "                <p>Deze personen worden verdacht van een misdrijf of zijn daarvan juist slachtoffer. Ook vindt u hier personen die zijn veroordeeld voor een misdrijf, maar die vluchtten voor ze hun straf konden uitzitten. </p></div></div></div>\r\n" +
            "          \r\n" +
            "          <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"1.2s\"><div class=\"icon\"><a href=\"berichten/eigenaargezocht\"><i class=\"fa fa-bicycle\"></i></a></div>\r\n" +
            "              <div class=\"services-content\"><h3><a href=\"berichten/eigenaargezocht\">Eigenaar gezocht</a></h3>\r\n" +
            "                <p>Deze spullen zijn door de politie teruggevonden. Herkent u ze, of weet u wie de eigenaar is? Vul dan het formulier bij de zaak in.</p></div></div></div>\r\n" +
            "          \r\n" +
            "          <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.6s\"><div class=\"icon\"><a href=\"berichten/vermissingen\"><i class=\"fa fa-street-view\"></i></a></div>\r\n" +
            "              <div class=\"services-content\"><h3><a href=\"berichten/vermissingen\">Vermissingen</a></h3>\r\n" +
            "                <p>Overzicht van vermist opgegeven personen</p></div></div></div>\r\n" +
            "          \r\n" +
            "          \r\n" +
            "          <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"1.8s\"><div class=\"icon\"><a href=\"berichten/dossiers\"><i class=\"fa fa-file-invoice\"></i></a></div>\r\n" +
            "              <div class=\"services-content\"><h3><a href=\"berichten/dossiers\">Dossiers</a></h3>\r\n" +
            "                <p>Bij deze onderzoeken vraagt de politie uw hulp om de zaak op te lossen. U kunt tips geven of aangeven hoe volgens u de zaak is gelopen (wat is het scenario?). U wordt dan op de hoogte gehouden van nieuwe ontwikkelingen rond de zaak. </p></div></div></div></div></div></section>";

        /// <summary>
        /// The whole page is a single frame, so there are no child components, parameters or event
        /// handlers to wire up.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A markup frame is inserted as raw HTML and compared as one whole string on
            // re-render. Changing any card means editing Markup itself, and text placed in it is
            // not HTML-encoded.
            builder.AddMarkupContent(0, Markup);
        }
    }
}
