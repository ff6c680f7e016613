/*
 * Builds the site-wide page frame in code: a header holding the navigation menu, the current page
 * inside an error boundary, a footer, and a back-to-top link. BuildRenderTree calls the section
 * methods in a fixed order. Every frame gets a literal sequence number, climbing from 0 to 67
 * across those calls, so the renderer can match frames between renders. The error boundary is the
 * only shared state: an initial instance made at initialization is replaced by the rendered
 * boundary through a reference capture, and each parameter update asks that boundary to recover.
 * When the page throws, the error content shows a notice and reports the exception through the
 * system service.
 */
using RennoLia.Client.Services;
using RennoLia.Shared.Services;
using BytexDigital.Blazor.Components.CookieConsent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RennoLia.Client.Shared
{
    /// <summary>
    /// Every element this class opens gets the Scope attribute, and every markup string carries the
    /// same attribute inline, so isolated stylesheet rules keyed on it reach the whole layout.
    /// </summary>
    public class MainLayout : LayoutComponentBase
    {
        /// <summary>
        /// Added as an attribute name with no value; changing it means changing every literal
        /// markup string below as well, or built elements and literal markup stop matching the same
        /// style rules.
        /// </summary>
        private const string Scope = "b-gfv1emqx3n";

        /// <summary>
        /// Receives the exception reports sent from the error content in RenderContent.
        /// </summary>
        [Inject] private SysService sysService { get; set; }
        [Inject] private CookieConsentService cs { get; set; }
        [Inject] private ToastService toastService { get; set; }

        /// <summary>
        /// Holds the boundary that wraps Body; starts as the instance made in OnInitialized and is
        /// overwritten by the reference capture once the rendered boundary exists.
        /// </summary>
        private ErrorBoundary errorBoundry;

        protected override void OnInitialized()
        {
            // OnInitialized runs before the first OnParametersSet, so creating an instance here
            // keeps Recover from being called on null before any render has captured the real
            // boundary.
            errorBoundry = new ErrorBoundary();
        }

        /// <summary>
        /// A new page comes in as new parameters: leave the error state so that page renders.
        /// </summary>
        protected override void OnParametersSet()
        {
            errorBoundry.Recover();
        }

        /// <summary>
        /// The call order fixes the sequence number ranges: header 0–4, content 5–14, footer 15–65
        /// (with account links 26–42 and consent 46–63 inside it), then 66–67 here. A new frame
        /// needs a number not used anywhere else; reusing one from another section could make the
        /// diff pair unrelated frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            RenderHeader(builder);
            RenderContent(builder);
            RenderFooter(builder);
            builder.AddMarkupContent(66, " \r\n    \r\n\r\n    \r\n    ");
            // Placed after the footer has closed, so it is a sibling of the footer rather than
            // part of it; its target "#" goes back to the top of the document.
            builder.AddMarkupContent(67, "<a href=\"#\" class=\"back-to-top\" b-gfv1emqx3n><i class=\"fa fa-2x fa-arrow-up\" b-gfv1emqx3n></i></a>");
        }

        /// <summary>
        /// Emits the header element with the navigation menu as its only child, then a whitespace
        /// text frame.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "header");
            builder.AddAttribute(1, "id", "header-wrap");
            builder.AddAttribute(2, Scope);
            builder.OpenComponent<NavMenu>(3);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(4, "\r\n\r\n");
        }

        /// <summary>
        /// The current page goes in as ChildContent of an ErrorBoundary, so an exception thrown
        /// while rendering the page replaces only this container's content, while the header and
        /// footer stay on screen.
        /// </summary>
        private void RenderContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "container blazor-container");
            builder.AddAttribute(7, Scope);

            builder.OpenComponent<ErrorBoundary>(8);
            // Wrapping Body in a fragment lets the boundary choose between rendering it and
            // rendering the error content.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, Body)));
            // The outer lambda receives the caught exception and returns the fragment the boundary
            // shows in place of the page; the notice text itself is fixed and shows nothing of the
            // exception.
            builder.AddAttribute(11, "ErrorContent", (RenderFragment<Exception>)(exception => content =>
            {
                content.AddMarkupContent(12, "<div class=\"alert alert-danger\" b-gfv1emqx3n>\r\n                Er is een onbekende technische fout opgetreden. We hebben de systembeheerder op de hoogte gesteld.\r\n            </div>");
                // The report is sent from inside the render fragment; as OnParametersSet leaves the
                // error state before each new render of the layout, that is once per exception. A
                // report that fails shows an error toast.
                sysService.SendSysMessage("Error Message: (" + exception.Message + ")\r\n Stacktrace:" + exception.StackTrace)
                    .ContinueWith(report => toastService.ShowToast(new ToastOption { Title = "Melding niet verzonden!", Content = "De systeembeheerder kon niet op de hoogte worden gesteld van deze fout.", IsError = true }), TaskContinuationOptions.OnlyOnFaulted);
            }));
            // Runs when the boundary component is created and points errorBoundry at the instance
            // actually on screen, so later Recover calls clear the error that is being displayed.
            builder.AddComponentReferenceCapture(13, reference => errorBoundry = (ErrorBoundary)reference);
            builder.CloseComponent();

            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n\r\n    \r\n    ");
        }

        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(15, "footer");
            builder.AddAttribute(16, "id", "footer");
            builder.AddAttribute(17, "class", "footer-area section-padding");
            builder.AddAttribute(18, Scope);

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "container");
            builder.AddAttribute(21, Scope);
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "row");
            builder.AddAttribute(24, Scope);

            builder.AddMarkupContent(25, "<div class=\"col-lg-4 col-md-4 col-sm-6 col-xs-12\" b-gfv1emqx3n><div class=\"widget\" b-gfv1emqx3n><h3 class=\"footer-logo\" b-gfv1emqx3n><img src=\"assets/sban_affiliate_w.png\" alt b-gfv1emqx3n></h3>\r\n                <div class=\"textwidget\" b-gfv1emqx3n><p b-gfv1emqx3n>Stadswacht! mede mogelijk gemaakt door <a class=\"footer-link\" href=\"http://foundation.example\" target=\"_blank\" b-gfv1emqx3n>Voorbeeldfonds Veilige Wijken</a></p></div>\r\n                <p b-gfv1emqx3n>&nbsp;</p>\r\n                <div b-gfv1emqx3n><a href=\"https://www.facebook.com/Stadswacht.example/\" b-gfv1emqx3n><i class=\"fa fa-facebook fa-2x fa-fw\" b-gfv1emqx3n></i></a>\r\n                  <a href=\"https://twitter.com/stadswacht_example\" b-gfv1emqx3n><i class=\"fa-brands fa-x-twitter fa-2x fa-fw\" b-gfv1emqx3n></i></a>\r\n                  <a href=\"https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID\" b-gfv1emqx3n><i class=\"fa fa-youtube fa-2x fa-fw\" b-gfv1emqx3n></i></a></div></div></div>\r\n            ");

            RenderAccountLinks(builder);

            builder.AddMarkupContent(43, "\r\n            ");
            builder.AddMarkupContent(44, "<div class=\"col-lg-4 col-md-4 col-sm-12 col-xs-12\" b-gfv1emqx3n><h3 class=\"footer-titel\" b-gfv1emqx3n>Wijken</h3>\r\n              <div class=\"row\" b-gfv1emqx3n><div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Marsdijk\" b-gfv1emqx3n>Marsdijk-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Peelo\" b-gfv1emqx3n>Peelo-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Pittelo\" b-gfv1emqx3n>Pittelo-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Assen-Oost\" b-gfv1emqx3n>Oost-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Lariks\" b-gfv1emqx3n>Lariks-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Assen-West\" b-gfv1emqx3n>West-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Kloosterveen\" b-gfv1emqx3n>Kloosterveen-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Centrum\" b-gfv1emqx3n>Centrum-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Noorderpark\" b-gfv1emqx3n>Noorderpark-Alert!</a></div>\r\n                <div class=\"col-md-6 col-sm-6\" b-gfv1emqx3n><a href=\"wijkinfo/Loon\" b-gfv1emqx3n>Loon-Alert!</a></div></div></div>");

            // These two closes end the row and the container opened above; the footer element
            // stays open until the last line of this method.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(45, " \r\n      ");

            RenderConsent(builder);

            builder.AddMarkupContent(64, "   \r\n      ");
            builder.AddMarkupContent(65, "<div id=\"copyright\" b-gfv1emqx3n><div class=\"container\" b-gfv1emqx3n><div class=\"row\" b-gfv1emqx3n><div class=\"col-md-12\" b-gfv1emqx3n><div class=\"copyright-content\" b-gfv1emqx3n><p b-gfv1emqx3n>Copyright © <a rel=\"nofollow\" href=\"https://stadswacht.example\" b-gfv1emqx3n>Stadswacht!</a></p></div></div></div></div></div>");
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the second footer column: a heading and a list whose first entries depend on the
        /// sign-in state through AuthorizeView, followed by four fixed links to privacy, terms,
        /// cookies and contact.
        /// </summary>
        private void RenderAccountLinks(RenderTreeBuilder builder)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "col-lg-4 col-md-4 col-sm-12 col-xs-12");
            builder.AddAttribute(28, Scope);
            builder.AddMarkupContent(29, "<h3 class=\"footer-titel\" b-gfv1emqx3n>Stadswacht!</h3>\r\n              ");

            builder.OpenElement(30, "ul");
            builder.AddAttribute(31, Scope);

            builder.OpenComponent<AuthorizeView>(32);
            // Signed-in users get a single link to their profile; the authentication state passed
            // in is not read.
            builder.AddAttribute(33, "Authorized", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.AddMarkupContent(34, "<li b-gfv1emqx3n><a href=\"authentication/profile\" b-gfv1emqx3n><i class=\"fa fa-user fw\" b-gfv1emqx3n></i> Mijn account</a></li>");
            }));
            // Users who are not signed in get register and login links instead; AuthorizeView
            // renders only one of the two fragments at a time.
            builder.AddAttribute(35, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => content =>
            {
                content.AddMarkupContent(36, "<li b-gfv1emqx3n><a href=\"authentication/register\" b-gfv1emqx3n><i class=\"fa fa-pencil fw\" b-gfv1emqx3n></i> Registreren</a></li>\r\n                        ");
                content.AddMarkupContent(37, "<li b-gfv1emqx3n><a href=\"authentication/login\" b-gfv1emqx3n><i class=\"fa fa-sign-in fw\" b-gfv1emqx3n></i> Inloggen</a></li>");
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(38, "\r\n                ");
            builder.AddMarkupContent(39, "<li b-gfv1emqx3n><a href=\"privacy\" b-gfv1emqx3n><i class=\"fa fa-user-circle fa-fw\" b-gfv1emqx3n></i> Privacy verklaring</a></li>\r\n                ");
            builder.AddMarkupContent(40, "<li b-gfv1emqx3n><a href=\"terms\" b-gfv1emqx3n><i class=\"fa fa-handshake fa-fw\" b-gfv1emqx3n></i> Gebruiksvoorwarden</a></li>\r\n                ");
            builder.AddMarkupContent(41, "<li b-gfv1emqx3n><a href=\"cookies\" b-gfv1emqx3n><i class=\"fa fa-cookie-bite fa-fw\" b-gfv1emqx3n></i> Cookies</a></li>\r\n                ");
            builder.AddMarkupContent(42, "<li b-gfv1emqx3n><a href=\"contact\" b-gfv1emqx3n><i class=\"fa fa-file-signature\" b-gfv1emqx3n></i> Contact</a></li>");
            // Closes the list; the fixed links added after the AuthorizeView component stay inside
            // it whatever the sign-in state.
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Wraps the GDPRManager component in six nested elements (container, row, column, widget,
        /// text widget, paragraph) so it takes the footer's widget styling. The six closes at the
        /// end each pair with one of these opens, innermost first.
        /// </summary>
        private void RenderConsent(RenderTreeBuilder builder)
        {
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "container");
            builder.AddAttribute(48, Scope);
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "row");
            builder.AddAttribute(51, Scope);
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col-md-12");
            builder.AddAttribute(54, Scope);
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "widget");
            builder.AddAttribute(57, Scope);
            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "textwidget");
            builder.AddAttribute(60, Scope);
            builder.OpenElement(61, "p");
            builder.AddAttribute(62, Scope);
            builder.OpenComponent<GDPRManager>(63);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
