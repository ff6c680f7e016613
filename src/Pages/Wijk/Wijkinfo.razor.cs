/*
 * Renders a neighbourhood page for the name in the route. It shows the name, a fixed introduction
 * and an optional description, the ward agents whose work area mentions that name, a participant
 * count and optional social links. The agent list comes once from PolDataService at
 * initialisation. The neighbourhood record is fetched from AADataService on every parameter change
 * and copied into the string fields that BuildRenderTree reads. The markup is built by hand with
 * RenderTreeBuilder, and RenderAgent adds one card per matching agent using its own fixed block of
 * sequence numbers.
 */
using RennoLia.Shared;
using WijkAgentData = RennoLia.Shared.WijkAgentData;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text.RegularExpressions;

using RennoLia.Shared.Services;

namespace RennoLia.Client.Pages.Wijk
{
    [Route("/wijkinfo/{wijknaam}")]
    public class Wijkinfo : ComponentBase
    {
        [Inject]
        private PolDataService PolDataService { get; set; }

        [Inject]
        private AADataService AADataService { get; set; }

        [Parameter]
        public string wijknaam { get; set; }

        /// <summary>
        /// Display strings copied from the neighbourhood record. They start empty so that a render
        /// before the fetch finishes shows nothing in their places.
        /// </summary>
        string usercount = "";
        string fbURL = "";
        string twURL = "";
        /// <summary>
        /// Starts as an empty list, so the agent loop renders nothing until the service answers.
        /// </summary>
        List<WijkAgentData.Wijkagentenn> walijst = new List<WijkAgentData.Wijkagentenn>();

        protected override async Task OnInitializedAsync()
        {
            // Loaded once per component instance. Moving to another neighbourhood on the same
            // route reuses this list and only filters it again during rendering.
            walijst = await PolDataService.GetWijkAgenten();

        }

        WijkData wd;
        /// <summary>
        /// A per-agent match flag that the loop in BuildRenderTree resets for each agent; nothing
        /// else reads it.
        /// </summary>
        bool add = false;
        string wijkomschrijving;
        protected override async Task OnParametersSetAsync()
        {

            // Runs on every parameter set, so navigating between neighbourhood URLs refreshes the
            // count, the links and the description.
            wd = await AADataService.GetWijkData(wijknaam);
            // The count is turned into text here so the header can show it directly as content.
            usercount = wd.deelnemersCount.ToString();

            fbURL = wd.facebookUrl;
            twURL = wd.twitterUrl;

            wijkomschrijving = wd.wijkOmschrijving;


        }

        /// <summary>
        /// Sequence numbers must stay constant for each source position so the renderer can diff
        /// successive renders. Numbers 44 to 96 are reserved for RenderAgent, which is why the
        /// numbering here jumps from 43 to 97. Every OpenElement needs a matching CloseElement in
        /// the reverse order of opening, or the tree is unbalanced.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "section-header text-center");
            builder.OpenElement(4, "h2");
            builder.AddAttribute(5, "class", "section-title wow fadeInDown");
            builder.AddAttribute(6, "data-wow-delay", "0.3s");
            builder.AddContent(7, wijknaam);
            builder.CloseElement();
            // The decorative shape under the heading has no dynamic parts, so it is added as one
            // raw markup string.
            builder.AddMarkupContent(8, "\r\n        <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div>");
            builder.CloseElement();

            builder.AddMarkupContent(9, "\r\n    ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "row");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-lg-8 col-md-12 col-sm-12 col-xs-12");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row content-left");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "box-item wow fadeInLeft");
            builder.AddAttribute(18, "data-wow-delay", "0.3s");
            builder.AddMarkupContent(19, "<span class=\"icon\"><i class=\"lni-rocket\"></i></span>\r\n                    ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "text");
            builder.OpenElement(22, "h2");
            builder.AddContent(23, "Woont u in de wijk ");
            builder.AddContent(24, wijknaam);
            builder.AddContent(25, "?");
            builder.CloseElement();
            builder.AddMarkupContent(26, "\r\n                        ");
            builder.AddMarkupContent(27, "<p>Ondanks de voortdurende inzet van politie en justitie blijft de kans op inbraken, diefstallen en vernielingen aanwezig. Dit betekent, naast ergernis, verontrusting en vaak angst voor bewoners ook veelal grote schade aan persoonlijke eigendommen. Doel van Assen-Alert! is dat bewoners, politie, partners en gemeente er samen voor zorgen dat dieven, inbrekers en vernielers minder gemakkelijk de kans krijgen hun slag te slaan. </p>");
            // The description and its separator are added only when the description is non-empty.
            // It is inserted as raw markup, so its HTML tags render as elements rather than as
            // text.
            if (!string.IsNullOrEmpty(wijkomschrijving))
            {
                builder.AddMarkupContent(28, "<p><hr></p>\r\n                            ");
                builder.OpenElement(29, "p");
                builder.AddContent(30, (MarkupString)wijkomschrijving);
                builder.CloseElement();
            }
            // These three closes end the text div, the box-item div and the content-left row, in
            // that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(31, "\r\n            ");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "row");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "section-header text-center");
            builder.OpenElement(36, "h2");
            builder.AddAttribute(37, "class", "section-title wow fadeInDown");
            builder.AddAttribute(38, "data-wow-delay", "0.3s");
            builder.AddContent(39, wijknaam);
            builder.AddContent(40, " wijkagent(en)");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(41, "\r\n            ");

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "row");
            // A null list from the service renders an empty row.
            if (walijst != null)
            {
                foreach (WijkAgentData.Wijkagentenn agent in walijst)
                {
                    add = false;
                    // The name is lowercased and its "assen-" prefix dropped so it can be found as
                    // a whole word in the agent's work area. Example: "Assen-Noord" becomes
                    // "noord". A werkgebied of "Assen Noord, Centrum" matches because \bnoord\b
                    // finds a whole word, but "Noordoost" does not, since no word boundary follows
                    // "noord". Regex.Escape keeps characters such as a dot or a bracket in the
                    // name from acting as pattern syntax.
                    string area = wijknaam.ToLower().Replace("assen-", "");
                    if (Regex.IsMatch(agent.werkgebied.ToLower(), @"\b" + Regex.Escape(area) + @"\b"))
                    {
                        add = true;
                    }
                    if (add)
                    {
                        // Every matching agent reuses sequence numbers 44 to 96. This is allowed
                        // because the numbers come from the same source positions inside a loop.
                        RenderAgent(builder, agent);
                    }
                }
            }
            // Closes the agents row; the next close ends the col-lg-8 left column opened at
            // sequence 12.
            builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent(97, "\r\n        ");

            builder.OpenElement(98, "div");
            builder.AddAttribute(99, "class", "col-lg-4 col-md-12 col-sm-12 col-xs-12");

            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "services-item wow fadeInRight");
            builder.AddAttribute(102, "data-wow-delay", "0.6s");
            builder.AddMarkupContent(103, "<div class=\"icon\"><i class=\"fa fa-group fa-4x fa-fw\"></i></div>\r\n                ");
            builder.OpenElement(104, "div");
            builder.AddAttribute(105, "class", "services-content");
            builder.OpenElement(106, "h3");
            // Shows the count text set in OnParametersSetAsync, which is empty until the first
            // fetch completes.
            builder.AddContent(107, usercount);
            builder.CloseElement();
            builder.AddMarkupContent(108, "\r\n                    ");
            builder.AddMarkupContent(109, "<p> wijkbewoners zijn het al eens; Samen maken wij onze wijk veiliger!</p>\r\n                    ");
            builder.AddMarkupContent(110, "<p>&nbsp;</p>");
            builder.CloseElement();
            builder.AddMarkupContent(111, "\r\n                ");
            builder.AddMarkupContent(112, "<div class=\"header-button\"><a href=\"authentication/register\" class=\"btn btn-common\">Meld je ook aan!</a></div>");
            builder.CloseElement();

            builder.AddMarkupContent(113, "\r\n            ");

            builder.OpenElement(114, "div");
            builder.AddAttribute(115, "class", "team-item wow fadeInRight");
            builder.AddAttribute(116, "data-wow-delay", "0.2s");
            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "col-12");
            // The social block and its heading appear only if at least one of the two URLs is
            // non-empty. Each link then has its own check, so one link can appear alone.
            if (!string.IsNullOrEmpty(fbURL) || !string.IsNullOrEmpty(twURL))
            {
                builder.AddMarkupContent(119, "<p>Volgs ons ook op socialmedia!</p>\r\n                        ");
                builder.OpenElement(120, "ul");
                builder.AddAttribute(121, "class", "social-icons");
                if (!string.IsNullOrEmpty(fbURL))
                {
                    builder.OpenElement(122, "li");
                    builder.OpenElement(123, "a");
                    builder.AddAttribute(124, "href", fbURL);
                    builder.AddAttribute(125, "target", "_blank");
                    builder.AddMarkupContent(126, "<i class=\"fa fa-facebook fa-4x fa-fw\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                if (!string.IsNullOrEmpty(twURL))
                {
                    builder.OpenElement(127, "li");
                    builder.OpenElement(128, "a");
                    builder.AddAttribute(129, "href", twURL);
                    builder.AddAttribute(130, "target", "_blank");
                    builder.AddMarkupContent(131, "<i class=\"fa-brands fa-x-twitter fa-4x fa-fw\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.AddMarkupContent(132, "<p>&nbsp;</p>");
            builder.CloseElement();
            builder.CloseElement();

            // The remaining closes end the right column, the outer row and the container div
            // opened first.
            builder.CloseElement();

            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Adds one agent card: a photo or placeholder, the name linked to the agent's page, the
        /// work area, social icons and fixed contact lines. It is static and reads only the agent,
        /// so every card is built from the same sequence numbers, 44 to 96, that BuildRenderTree
        /// skips.
        /// </summary>
        private static void RenderAgent(RenderTreeBuilder builder, WijkAgentData.Wijkagentenn agent)
        {
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "col-lg-4 col-md-6 col-xs-12");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "team-item wow fadeInRight");
            builder.AddAttribute(48, "data-wow-delay", "0.2s");
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "row");

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "col-4");
            // An empty photo url falls back to the bundled placeholder image, which carries a
            // fixed alt text.
            if (string.IsNullOrEmpty(agent.afbeelding.url))
            {
                builder.AddMarkupContent(53, "<img class=\"img-fluid rounded mx-auto d-block\" src=\"assets/img/wijkagent.png\" alt=\"Geen foto beschikbaar\">");
            }
            else
            {
                builder.OpenElement(54, "img");
                builder.AddAttribute(55, "class", "img-fluid rounded mx-auto d-block");
                builder.AddAttribute(56, "src", agent.afbeelding.url);
                builder.AddAttribute(57, "alt", agent.afbeelding.altText);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(58, "\r\n                                    ");

            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "col-8");

            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "info-text");
            builder.OpenElement(63, "h3");
            builder.OpenElement(64, "a");
            builder.AddAttribute(65, "href", agent.url);
            builder.AddAttribute(66, "target", "_blank");
            builder.AddContent(67, agent.naam);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(68, "\r\n                                            ");
            builder.OpenElement(69, "p");
            builder.AddContent(70, agent.werkgebied);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(71, "\r\n                                        ");

            builder.OpenElement(72, "ul");
            builder.AddAttribute(73, "class", "social-icons");
            if (!string.IsNullOrEmpty(agent.facebookUrl))
            {
                builder.OpenElement(74, "li");
                builder.OpenElement(75, "a");
                builder.AddAttribute(76, "href", agent.facebookUrl);
                builder.AddAttribute(77, "target", "_blank");
                builder.AddMarkupContent(78, "<i class=\"fa fa-facebook fa-4x fa-fw\"></i>");
                builder.CloseElement();
                builder.CloseElement();
            }
            // Only an account name is stored for this network, so the link is built by appending
            // it to the profile base address.
            if (!string.IsNullOrEmpty(agent.twitter.accountNaam))
            {
                builder.OpenElement(79, "li");
                builder.OpenElement(80, "a");
                builder.AddAttribute(81, "href", "https://twitter.com/" + agent.twitter.accountNaam);
                builder.AddAttribute(82, "target", "_blank");
                builder.AddMarkupContent(83, "<i class=\"fa-brands fa-x-twitter fa-4x fa-fw\"></i>");
                builder.CloseElement();
                builder.CloseElement();
            }
            if (!string.IsNullOrEmpty(agent.instagramUrl))
            {
                builder.OpenElement(84, "li");
                builder.OpenElement(85, "a");
                builder.AddAttribute(86, "href", agent.instagramUrl);
                builder.AddAttribute(87, "target", "_blank");
                builder.AddMarkupContent(88, "<i class=\"fa fa-instagram fa-4x fa-fw\"></i>");
                builder.CloseElement();
                builder.CloseElement();
            }
            // The video channel link is fixed and shown for every agent.
            builder.AddMarkupContent(89, "<li><a href=\"https://www.youtube.com/user/politie\" target=\"_blank\"><i class=\"fa fa-youtube fa-4x fa-fw\"></i></a></li>\r\n                                            ");
            builder.OpenElement(90, "li");
            builder.OpenElement(91, "a");
            // The mail icon points at the contact form anchor on the agent's own page.
            builder.AddAttribute(92, "href", agent.url + "#contactformulier");
            builder.AddAttribute(93, "target", "_blank");
            builder.AddMarkupContent(94, "<i class=\"fa fa-envelope fa-4x fa-fw\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(95, "\r\n                                        ");
            builder.AddMarkupContent(96, "<div class=\"info-text\"><p><a class=\"text-info\" href=\"tel:09008844\">Algemeen nummer 0900 - 8844</a></p>\r\n                                            <p><strong><a class=\"text-danger\" href=\"tel:112\">Bij spoed bel 112</a></strong></p></div>");

            // These four closes end the col-8 column, the row, the team-item and the outer column
            // div, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
