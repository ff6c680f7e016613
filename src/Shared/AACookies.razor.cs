/*
 * Renders a static two-language cookie information page, reachable at /cookies, built directly
 * with RenderTreeBuilder calls instead of Razor markup. A fixed nest of section and div wrappers
 * holds blocks of raw HTML text, first in Dutch and then in English. The only interactive piece is
 * a GDPRManager component placed inside the Dutch cookie-settings paragraph. Every open call must
 * be matched by a close call in reverse order, and each call carries a fixed sequence number that
 * the renderer's diffing uses to match output between renders.
 */
using BytexDigital.Blazor.Components.CookieConsent;
using Microsoft.AspNetCore.Components;

namespace RennoLia.Client.Shared
{
    /// <summary>
    /// Registers the component as a routable page, so the router renders it when the browser
    /// navigates to /cookies.
    /// </summary>
    [Route("/cookies")]
    public class AACookies : ComponentBase
    {
        /// <summary>
        /// The tree has no parameters or state, so every render produces identical output. Sequence
        /// numbers run 0 to 29 in source order and must stay unique and constant per call site,
        /// because the diff matches frames by these numbers.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // Six wrappers are opened here in order: section, container, row, column, team item
            // and content div. They stay open until the six closes at the end of the method.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "services");
            builder.AddAttribute(2, "class", "section-padding");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container");
            // Markup content is inserted as raw HTML without encoding, so each string must be
            // well-formed on its own; an unbalanced tag would disturb the surrounding structure
            // instead of being escaped.
            builder.AddMarkupContent(5, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\"><i class=\"fa fa-cookie fa-fw\"></i> Cookies</h2>\r\n            <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n        ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-lg-12 col-md-12 col-xs-12 p-2");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "team-item wow fadeInRight");
            builder.AddAttribute(12, "data-wow-delay", "0.2s");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "content p-2");
            builder.AddMarkupContent(15, "<div class=\"info-text\"><h2>Hoe gebruiken wij cookies</h2>\r\n                            <p>LanneVik! maakt gebruik van cookies op de websites van lannevik.nl. Cookies zijn kleine stukjes (tekst)informatie die bij het bezoek van onze websites worden meegestuurd naar je browser en vervolgens op de harde schijf of in het geheugen van je computer, tablet of mobiele telefoon worden opgeslagen. We gebruiken op deze wijze twee types cookies:</p></div>\r\n\t\t\t\t\t\t\t");
            builder.AddMarkupContent(16, "<div class=\"info-text\"><h3>Functionele cookies</h3>\r\n                            <p>We maken in de eerste plaats gebruik van functionele cookies. Deze cookies zijn noodzakelijk om de LanneVik! websites te laten werken. Zonder cookies is bijvoorbeeld het inloggen op de websites niet mogelijk.</p></div>\r\n\t\t\t\t\t\t\t");
            builder.AddMarkupContent(17, "<div class=\"info-text\"><h3>Analytics cookies</h3>\r\n                            <p>Voor het verzamelen van statistieken over het gebruik en bezoek van onze website, maken we gebruik van Google Analytics. Aan de hand van de gegevens die met analytics cookies worden verzameld, kunnen we aanpassingen doorvoeren op onze website. Voor deze statistieken gebruiken wij gegevens zoals cookies, logfiles en javascriptcodes op de pagina’s. Het gaat om de volgende gegevens:</p>\r\n                            <ul class=\"fa-ul mt-4 pb-4\"><li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Het adres van jouw internetdienstverlener</li>\r\n                            <li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>De navigatieprogramma’s die je gebruikt (zoals Internet Explorer, Google Chrome, Firefox of Safari)</li>\r\n                            <li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Het tijdstip en de duur van jouw bezoek</li>\r\n                            <li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Welke pagina’s je hebt bezocht</li></ul></div>\r\n\t\t\t\t\t\t\t");
            // This block is built with open and close calls rather than one markup string because
            // it has to contain a component, which cannot be embedded inside a raw markup string.
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "info-text");
            builder.AddMarkupContent(20, "<h3>Cookie-instellingen</h3>\r\n                            ");
            builder.OpenElement(21, "p");
            // GDPRManager receives no attributes, so it runs with its own defaults. Opening and
            // immediately closing the component frame is what places it in the tree.
            builder.OpenComponent<GDPRManager>(22);
            builder.CloseComponent();
            // Closes the paragraph and then the info-text div. These two closes must stay paired
            // with the two opens above.
            builder.CloseElement();
            builder.CloseElement();
            // Whitespace-only markup that keeps the gap between the settings block and the next
            // text block.
            builder.AddMarkupContent(23, "\r\n\t\t\t\t\t\t\t");
            builder.AddMarkupContent(24, "<div class=\"info-text\"><h3>Verwijderen van cookies via je web browser</h3>\r\n                            <p>Je kan je browser zo instellen dat deze geen cookies accepteert. Ook kun je alle cookies verwijderen die in je browser zijn geplaatst. Raadpleeg de helpfunctie van je browser om te zien op welke wijze je de cookies kunt verwijderen. Je moet er rekening mee houden dat het verwijderen of blokkeren van cookies tot gevolg kan hebben dat bepaalde onderdelen op de websites van LanneVik! niet (optimaal) meer werken.</p>\r\n                            <hr></div>\r\n\t\t\t\t\t\t\t");
            // The English half starts here. Its cookie-settings block (sequence 28) is plain text
            // only, so the GDPRManager component appears once on the page, in the Dutch half.
            builder.AddMarkupContent(25, "<div class=\"info-text\"><h2>How we use cookies</h2>\r\n                            <p>LanneVik! uses cookies on the websites of lannevik.nl. Cookies are small pieces of (textual) information sent to your browser when you visit our websites and then stored on the hard disk or in the memory of your computer, tablet or mobile phone. <br>We use two types of cookies:</p></div>\r\n\t\t\t\t\t\t\t");
            builder.AddMarkupContent(26, "<div class=\"info-text\"><h3>Functional cookies</h3>\r\n                            <p>Functional cookies are necessary to be able to offer the visitors of our websites the best experience. Without these cookies, not all elements of the LanneVik! web sites can be loaded.</p></div>\r\n\t\t\t\t\t\t\t");
            builder.AddMarkupContent(27, "<div class=\"info-text\"><h3>Analytical cookies</h3>\r\n                            <p>Analytical cookies are used to view the quality and effectiveness of our website. For example, this allows us to see how many visitors we have on the website and what pages they visit. We use this information to analyze and improve our website. We use Google Analytics to collect statistics about the use of our website. Based on the data collected with analytical cookies, we can make changes to our website to improve your experience. We use data such as cookies, log files and javascript code on the pages to collect these statistics. This concerns the following data:</p>\r\n                            <ul class=\"fa-ul mt-4 pb-4\"><li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>The address of your internet service provider</li>\r\n                            <li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>The navigation programs you use (such as Internet Explorer, Google Chrome, Firefox or Safari etc.)</li>\r\n                            <li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>The time and duration of your visit</li>\r\n                            <li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Which pages you have visited.</li></ul></div>\r\n\t\t\t\t\t\t\t");
            builder.AddMarkupContent(28, "<div class=\"info-text\"><h3>Cookie settings</h3>\r\n                            <p>On your first visit to the LanneVik! websites the possibility is offered to accept cookies from our websites. After accepting, you can always change your choice by clicking on the \"Delete cookies\" button at the bottom of the page.</p></div>\r\n\t\t\t\t\t\t\t");
            builder.AddMarkupContent(29, "<div class=\"info-text\"><h3>Deleting cookies through your browser</h3>\r\n                            <p>You can set your browser to not accept cookies. You can also delete all cookies that are placed in your browser. Consult the help function of your browser to see how you can delete cookies. Please take into account that the removal or blocking of cookies may result in certain parts of the LanneVik websites! no longer functioning optimally.</p></div>");
            // These six closes pair with the six wrapper opens at the top, innermost first:
            // content, team item, column, row, container, then section. Adding or removing one
            // shifts every later element into the wrong parent.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
