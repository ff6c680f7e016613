/*
 * Renders the home page by building its render tree by hand: a page title and description meta
 * tag, then a container whose contents depend on sign-in state. Signed-in users get the message
 * menu at the top and everyone else a two-slide fade carousel. Both see a news column and a small
 * news sidebar, and only signed-out visitors see four counters below them. The counters come from
 * one data service call in OnInitializedAsync, which fills the four count strings that
 * BuildCounters reads. The first render therefore shows them empty, and a later render shows the
 * numbers.
 */
using RennoLia.Client.Shared;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Navigations;

namespace RennoLia.Client.Pages
{
    [Route("/")]
    public class Index : ComponentBase
    {
        /// <summary>
        /// Raw HTML for the first carousel slide. BuildCarousel passes it to AddMarkupContent, so
        /// it is inserted as markup without encoding, and any edit must keep it well-formed HTML.
        /// </summary>
        private const string FirstSlide =
            "<div id=\"hero-area-1\" class=\"hero-area-bg\"><div class=\"container\"><div class=\"row\">" +
            "<div class=\"col-lg-7 col-md-12 col-sm-12 col-xs-12\"><div class=\"contents\">" +
            "<h2 class=\"head-title\">Digitale Buurtpreventie</h2>\r\n" +
            "<p><div class=\"section-title\">Veilig wonen doen we samen</div></p>\r\n" +
            "<p>LanneVik! maakt digitale buurtpreventie via social media mogelijk in alle wijken van Assen. Dat doen we met een vaste werkwijze en spelregels en gebruiken we een aantal middelen zoals onder andere Mail, WhatsApp, Facebook en Twitter.</p>\r\n" +
            "<div class=\"header-button\"><a href=\"authentication/register\" class=\"btn btn-common mb-1\">Meld je aan!</a>\r\n" +
            "<a href=\"about\" class=\"btn btn-border mb-1\">Meer weten?</a>\r\n" +
            "<a href=\"authentication/login\" class=\"btn btn-border mb-1\">Ik ben al lid</a></div></div></div>\r\n" +
            "<div class=\"col-lg-5 col-md-12 col-sm-12 col-xs-12\"><div class=\"intro-img\">" +
            "<img class=\"img-fluid\" src=\"assets/img/carousel/slide1_decal.svg\" alt></div></div></div></div></div>";

        /// <summary>
        /// Used the same way as FirstSlide, but the image column comes first in the row and the
        /// text column second.
        /// </summary>
        private const string SecondSlide =
            "<div id=\"hero-area-2\" class=\"hero-area-bg\"><div class=\"container\"><div class=\"row\">" +
            "<div class=\"col-lg-5 col-md-12 col-sm-12 col-xs-12\"><div class=\"intro-img\">" +
            "<img class=\"img-fluid\" src=\"assets/img/carousel/slide2_decal.svg\" alt></div></div>\r\n" +
            "<div class=\"col-lg-7 col-md-12 col-sm-12 col-xs-12\"><div class=\"contents\">" +
            "<h2 class=\"head-title\">Inzicht in je wijk</h2>\r\n" +
            "<p><div class=\"section-title\">Weet wat er in je buurt speelt</div></p>\r\n" +
            "<p>We blijven onze platform doorontwikkelen. Via je eigen LanneVik portaal blijf je op de hoogte van wat er in je wijk en buurt speelt met maandelijkse gegevens over criminaliteit en zien actuele berichtgeving vanuit de Politie en gemeente.</p>\r\n" +
            "<div class=\"header-button\"><a href=\"authentication/register\" class=\"btn btn-common mb-1\">Meld je aan!</a>\r\n" +
            "<a href=\"about\" class=\"btn btn-border mb-1\">Meer weten?</a>\r\n" +
            "<a href=\"authentication/login\" class=\"btn btn-border mb-1\">Ik ben al lid</a></div></div></div></div></div></div>";

        [Inject] private NavigationManager UriHelper { get; set; }
        [Inject] private AADataService AADataService { get; set; }
        /// <summary>
        /// Text for the description meta tag written inside HeadContent; pagetitle feeds PageTitle.
        /// This class never changes either value after construction.
        /// </summary>
        private string pagedescription = "LanneVik! maakt digitale buurtpreventie via social media mogelijk in alle wijken van Assen. Dat doen we met een vaste werkwijze en spelregels en gebruiken we een aantal middelen zoals onder andere Mail, WhatsApp, Facebook en Twitter.";
        private string pagetitle = "LanneVik! - Samen maken wij Assen veilig";
        /// <summary>
        /// The four count fields start empty and stay empty until OnInitializedAsync has the data,
        /// so the counters show no number in the meantime rather than a zero.
        /// </summary>
        private string dnCount = "";
        private string fbCount = "";
        private string wgCount = "";
        private string wkCount = "";
        private RennoLia.Shared.AAData aad;

        /// <summary>
        /// Blazor's diff uses sequence numbers to match frames between renders, so each literal
        /// here must stay unique and constant within this builder. They need not be contiguous,
        /// which leaves gaps such as 8–9 and 17–19 free for new frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, pagetitle)));
            builder.CloseComponent();

            builder.OpenComponent<HeadContent>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(head =>
            {
                head.OpenElement(5, "meta");
                head.AddAttribute(6, "name", "description");
                head.AddAttribute(7, "content", pagedescription);
                head.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "container");

            builder.OpenComponent<AuthorizeView>(12);
            // Signed-in branch. The lambda ignores the authentication state and always renders the
            // message menu with "index" as the current item.
            builder.AddAttribute(13, "Authorized", (RenderFragment<AuthenticationState>)(context => menu =>
            {
                menu.OpenComponent<AABerichtenMenu>(14);
                menu.AddAttribute(15, "CurrentItem", "index");
                menu.CloseComponent();
            }));
            // Signed-out branch. BuildCarousel already has the RenderFragment signature, so the
            // same method group is returned as the fragment for any authentication state.
            builder.AddAttribute(16, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => BuildCarousel));
            builder.CloseComponent();

            // The news section sits outside both AuthorizeView components, so every visitor gets
            // it. At the lg breakpoint it splits 8/4 between the list of up to 8 items and the
            // sidebar of up to 2; smaller screens stack both at full width.
            builder.OpenElement(20, "section");
            builder.AddAttribute(21, "id", "services");
            builder.AddAttribute(22, "class", "section-padding");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "row");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "container col-lg-8 col-md-12 col-sm-12 col-xs-12");
            builder.OpenComponent<AANews>(27);
            builder.AddAttribute(28, "MaxItems", 8);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "container col-lg-4 col-md-12 col-sm-12 col-xs-12");
            builder.AddAttribute(31, "style", "min-width: 200px;");
            builder.OpenComponent<AANewsSmall>(32);
            builder.AddAttribute(33, "MaxItems", 2);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The Authorized fragment is empty, so the counters appear only for signed-out
            // visitors and signed-in users get nothing at this spot.
            builder.OpenComponent<AuthorizeView>(34);
            builder.AddAttribute(35, "Authorized", (RenderFragment<AuthenticationState>)(context => authorized => { }));
            builder.AddAttribute(36, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => BuildCounters));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Writes into the fragment's own builder, so its sequence numbers restart at 0 without
        /// clashing with the page's. The slides are fixed markup and show in the order they are
        /// added.
        /// </summary>
        private void BuildCarousel(RenderTreeBuilder carousel)
        {
            carousel.OpenElement(0, "div");
            carousel.AddAttribute(1, "class", "carousel");
            carousel.OpenComponent<SfCarousel>(2);
            carousel.AddAttribute(3, "CssClass", "default-carousel");
            carousel.AddAttribute(4, "AnimationEffect", CarouselAnimationEffect.Fade);
            carousel.AddAttribute(5, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<CarouselItem>(6);
                items.AddAttribute(7, "ChildContent", (RenderFragment)(slide => slide.AddMarkupContent(8, FirstSlide)));
                items.CloseComponent();
                items.OpenComponent<CarouselItem>(9);
                items.AddAttribute(10, "ChildContent", (RenderFragment)(slide => slide.AddMarkupContent(11, SecondSlide)));
                items.CloseComponent();
            }));
            carousel.CloseComponent();
            carousel.CloseElement();
        }

        /// <summary>
        /// Emits the section header as raw markup, then one row with four counters. The starting
        /// sequences 10, 30, 50 and 70 give each AddCounter call a block of 20, more than the 11 it
        /// uses. The blocks therefore never overlap each other or the 0–2 used here.
        /// </summary>
        private void BuildCounters(RenderTreeBuilder counters)
        {
            counters.AddMarkupContent(0,
                "<div class=\"section-header text-center\">" +
                "<h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Digitale Buurtpreventie in Assen</h2>\r\n" +
                "<div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n");
            counters.OpenElement(1, "div");
            counters.AddAttribute(2, "class", "row");
            AddCounter(counters, 10, "fa fa-users", "Deelnemers", dnCount);
            AddCounter(counters, 30, "fa fa-home", "Wijken", wkCount);
            AddCounter(counters, 50, "fa fa-whatsapp", "WhatsApp Groepen", wgCount);
            AddCounter(counters, 70, "fa fa-facebook", "Facebook Groepen", fbCount);
            counters.CloseElement();
        }

        /// <summary>
        /// Writes one counter column using sequence through sequence+10, eleven numbers; a start of
        /// 50 occupies 50–60. icon and caption are concatenated into raw markup, while value goes
        /// through AddContent and is rendered as encoded text.
        /// </summary>
        private static void AddCounter(RenderTreeBuilder builder, int sequence, string icon, string caption, string value)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "col-md-3 col-sm-6");
            builder.OpenElement(sequence + 2, "div");
            builder.AddAttribute(sequence + 3, "class", "counter");
            builder.AddMarkupContent(sequence + 4, "<div class=\"counter-icon\"><i class=\"" + icon + "\"></i></div>\r\n");
            builder.OpenElement(sequence + 5, "div");
            builder.AddAttribute(sequence + 6, "class", "counter-content");
            builder.AddMarkupContent(sequence + 7, "<h3>" + caption + "</h3>\r\n");
            builder.OpenElement(sequence + 8, "span");
            builder.AddAttribute(sequence + 9, "class", "counter-value");
            builder.AddContent(sequence + 10, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
        }
        /// <summary>
        /// Runs once per component instance. Blazor renders when the first await yields and again
        /// when this method completes, which is when the filled counts appear. The full result is
        /// kept in aad, but only its four counts are copied into strings for rendering.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            aad = await AADataService.GetAAData();
            dnCount = aad.deelnemersCount.ToString();
            wgCount = aad.wagroepenCount.ToString();
            fbCount = aad.fbgroepenCount.ToString();
            wkCount = aad.wijkenCount.ToString();
        }
    }
}
