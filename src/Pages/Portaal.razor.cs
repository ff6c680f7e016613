/*
 * Renders a signed-in user's portal page in code. It shows a two-column grid of cards with the
 * user's neighbourhood, profile, alert groups and reporting help, plus cards that appear only for
 * certain roles, and two modal dialogs for asking to be re-added to the neighbourhood WhatsApp
 * group. OnInitializedAsync resolves the user id from the authentication state, loads the user
 * record and then that user's neighbourhood data; until these arrive, the user-dependent cards
 * render a loading component. Shared helpers wrap each piece in its own render-tree region, so
 * nested fragments can number their frames from zero. Chip clicks either open the clicked item's
 * Value through the browser's window.open or, in the alert-group card, open the re-add request
 * dialog, whose Send button leads to the result dialog.
 */
using RennoLia.Client.Shared;
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Popups;
using System.Security.Claims;
using RennoLia.Shared.Services;

namespace RennoLia.Client.Pages
{
    /// <summary>
    /// Reached at /mijnportaal, and only by authenticated users because of the Authorize attribute.
    /// </summary>
    [Route("/mijnportaal")]
    [Authorize]
    public class Portaal : ComponentBase
    {
        [Inject]private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime jsRuntime { get; set; }
        [Inject] private AADataService AADataService { get; set; }
        [Inject] private AAUserService AAUserService { get; set; }
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// Visibility of the re-add request dialog. It is set by the chip in the alert-group card,
        /// by the dialog's own VisibleChanged callback and by its Send and Cancel buttons.
        /// </summary>
        private bool WaReqIsVisible { get; set; }
        /// <summary>
        /// Visibility of the confirmation dialog. It becomes true only when the re-add request
        /// returns true.
        /// </summary>
        private bool WaResIsVisible { get; set; }

        /// <summary>
        /// The signed-in user's record loaded in OnInitializedAsync. It stays null while loading
        /// and when no id or user was found, and the profile and alert-group cards show AALoading
        /// for as long as it is null.
        /// </summary>
        private ApplicationUser userObj;
        /// <summary>
        /// Neighbourhood data fetched with userObj.WijkId after the user loads. It stays null if
        /// the user could not be loaded, so every reader checks it for null first.
        /// </summary>
        private WijkData wd;
        /// <summary>
        /// The id the user record is looked up by: the "sub" claim when present, otherwise the
        /// identity name.
        /// </summary>
        private string uid;
        private ClaimsPrincipal user;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Outer wrapper for the heading, menus and card grid. It is closed by the third of the
            // three CloseElement calls that follow the last column.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container m-0 p-0");
            builder.AddMarkupContent(2, "<section><div style=\"margin-right: 15px;\"><div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Mijn portaal</h2>\r\n              <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div></div></section>");
            builder.OpenComponent<AABerichtenMenu>(3);
            builder.AddAttribute(4, "CurrentItem", "mijnportaal");
            builder.CloseComponent();
            // The management menu is added only for users in the Admin role; other users get
            // nothing at this spot.
            RenderAuthorized(builder, 5, "Admin", menu =>
            {
                menu.OpenComponent<AABeheerMenu>(0);
                menu.CloseComponent();
            });

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "container");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row mb-5");
            builder.AddAttribute(10, "data-masonry", "{\"percentPosition\": true }");

            // First grid column: neighbourhood card, the Gemeente card (for Admin or Gemeente
            // roles only) and the anonymous-report card.
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-lg-6 col-sm-12");
            RenderCardBody(builder, 13, body => RenderCard(body, 0, "Mijn wijk", "/assets/img/statistics_icon.png", content =>
            {
                content.OpenComponent<AAWijkDecal>(0);
                content.CloseComponent();
            }));
            // For users outside both roles the card-body divs still render, but they stay empty
            // because the AuthorizeView inside renders nothing.
            RenderCardBody(builder, 14, body => RenderAuthorized(body, 0, "Admin,Gemeente", authorized =>
                RenderCard(authorized, 0, "Gemeente", "/assets/img/profile_icon.png", content =>
                    RenderChip(content, 0, OnClick, items =>
                    {
                        items.OpenElement(0, "div");
                        items.AddAttribute(1, "class", "container m-0 p-0");
                        items.AddAttribute(2, "style", "width: 100%;");
                        items.OpenElement(3, "div");
                        items.AddAttribute(4, "class", "row row-cols-auto");
                        items.OpenElement(5, "div");
                        items.AddAttribute(6, "class", "col text-center");
                        RenderChipItem(items, 7, "Wijkboa's beheren", "/beheer/boas");
                        items.CloseElement();
                        items.CloseElement();
                        items.CloseElement();
                    }))));
            RenderCardBody(builder, 15, body => RenderCard(body, 0, "Ik wil iets anoniem melden", "/assets/img/eye.png", RenderAnonymousReport));
            builder.CloseElement();

            // Second column: profile, alert groups and reporting information. The first two depend
            // on userObj and wd, loaded in OnInitializedAsync.
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-lg-6 col-sm-12");
            RenderCardBody(builder, 18, body => RenderCard(body, 0, "Mijn profiel", "/assets/img/profile_icon.png", RenderProfile));
            RenderCardBody(builder, 19, body => RenderCard(body, 0, "Mijn alertgroepen", "/assets/img/cloud_talk.png", RenderAlertGroups));
            RenderCardBody(builder, 20, body => RenderCard(body, 0, "Aangifte of melding doen", "/assets/img/exclamation_attention.png", RenderReportInfo));
            builder.CloseElement();

            // Third and fourth columns hold admin-only cards: the scheduler monitor, and the info
            // board with the system log.
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-lg-6 col-sm-12");
            RenderCardBody(builder, 23, body => RenderAuthorized(body, 0, "Admin", authorized =>
            {
                authorized.OpenElement(0, "div");
                authorized.AddAttribute(1, "class", "col mb-2");
                RenderCard(authorized, 2, "Schedule monitor", "/assets/img/clock_schedule.png", content =>
                {
                    content.OpenComponent<AAScheduler>(0);
                    content.CloseComponent();
                });
                authorized.CloseElement();
            }));
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-lg-6 col-sm-12");
            RenderCardBody(builder, 26, body => RenderAuthorized(body, 0, "Admin", authorized =>
            {
                authorized.OpenElement(0, "div");
                authorized.AddAttribute(1, "class", "col mb-2");
                RenderCard(authorized, 2, "Beheer Infoboard", "/assets/img/question.png", content =>
                {
                    content.OpenComponent<AABeheerInfo>(0);
                    content.CloseComponent();
                    content.OpenComponent<AASystemlog>(1);
                    content.AddAttribute(2, "height", "100px");
                    content.AddAttribute(3, "width", "100%");
                    content.CloseComponent();
                });
                authorized.CloseElement();
            }));
            builder.CloseElement();

            // Closes, in order, the row, the inner container and the outer wrapper opened at the
            // top.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Modal request dialog. It is driven by WaReqIsVisible, and its header shows the
            // neighbourhood name via RenderDialogHeader.
            builder.OpenComponent<SfDialog>(27);
            builder.AddAttribute(28, "Target", "#target");
            builder.AddAttribute(29, "Width", "300px");
            builder.AddAttribute(30, "AllowDragging", true);
            builder.AddAttribute(31, "IsModal", true);
            builder.AddAttribute(32, "ShowCloseIcon", true);
            builder.AddAttribute(33, "Visible", WaReqIsVisible);
            // Writes the dialog's own visibility changes, such as closing by the close icon, back
            // into the field. Without it, the next render would pass the old value and the dialog
            // would pop open again.
            builder.AddAttribute(34, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => WaReqIsVisible = value));
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", (RenderFragment)RenderDialogHeader);
                dialog.AddAttribute(2, "Content", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(0, " Mij graag opnieuw toevoegen aan mijn buurt WhatsApp groep \r\n");
                    if (userObj != null)
                    {
                        // Adds the user's group id after the request text. It is left out before
                        // userObj loads, so only the fixed sentence shows.
                        content.AddContent(1, userObj.AlertGroepId);
                    }
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(3);
                dialog.AddAttribute(4, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(0);
                    buttons.AddAttribute(1, "Content", "Verzenden");
                    buttons.AddAttribute(2, "IsPrimary", true);
                    // Send calls WAReAddRequest, which hides this dialog and may show the
                    // confirmation dialog below.
                    buttons.AddAttribute(3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, WAReAddRequest));
                    buttons.CloseComponent();
                    buttons.OpenComponent<DialogButton>(4);
                    buttons.AddAttribute(5, "Content", "Annuleren");
                    buttons.AddAttribute(6, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseReAddReq));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();

            // Confirmation dialog shown after a successful re-add request; its Ok button and close
            // icon both reset WaResIsVisible.
            builder.OpenComponent<SfDialog>(36);
            builder.AddAttribute(37, "Target", "#target");
            builder.AddAttribute(38, "Width", "300px");
            builder.AddAttribute(39, "AllowDragging", true);
            builder.AddAttribute(40, "IsModal", true);
            builder.AddAttribute(41, "ShowCloseIcon", true);
            builder.AddAttribute(42, "Visible", WaResIsVisible);
            builder.AddAttribute(43, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => WaResIsVisible = value));
            builder.AddAttribute(44, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", (RenderFragment)RenderDialogHeader);
                dialog.AddAttribute(2, "Content", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(0, "\r\n            Verzoek verstuurd. Een Buurtwacht-beheerder zal je zo spoedig mogelijk opnieuw toevoegen.\r\n        ");
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(3);
                dialog.AddAttribute(4, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(0);
                    buttons.AddAttribute(1, "Content", "Ok");
                    buttons.AddAttribute(2, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseReAddRes));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shared header for both dialogs: the neighbourhood name followed by "-Alert!" (only
        /// "-Alert!" while the neighbourhood data is still loading).
        /// </summary>
        private void RenderDialogHeader(RenderTreeBuilder header)
        {
            // Before wd loads, the null-conditional gives null, AddContent renders nothing for it,
            // and only "-Alert!" appears.
            header.AddContent(0, wd?.wijkNaam);
            header.AddContent(1, "-Alert!");
        }

        /// <summary>
        /// Static text card about reporting anonymously. Its chip opens the police information page
        /// in a new tab through OnClickNewWindow.
        /// </summary>
        private void RenderAnonymousReport(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"mb-2\">Het kan zijn dat u iets wilt melden over een ernstig misdrijf zonder dat uw naam bekend wordt, bijvoorbeeld omdat u de dader kent.</div>\r\n");
            builder.AddMarkupContent(1, "<h4>Meld Misdaad Anoniem</h4>\r\n");
            builder.AddMarkupContent(2, "<div class=\"mb-2\">U kunt iets melden zonder uw naam of adres op te geven bij Meld Misdaad Anoniem via 0800 - 7000 (gratis). U kunt daar ook iets online melden en toch anoniem blijven. Via Meld Misdaad Anoniem krijgt de politie informatie en kunt u helpen om uw omgeving veiliger te maken.</div>\r\n");
            builder.AddMarkupContent(3, "<h4>Team Criminele Inlichtingen</h4>\r\n");
            builder.AddMarkupContent(4, "<div class=\"mb-1\">Wilt u informatie over een ernstig misdrijf vertrouwelijk melden? Belt u dan naar Team Criminele Inlichtingen via  088 - 661 77 34.</div>\r\n");
            RenderChip(builder, 5, OnClickNewWindow, items =>
                RenderChipItem(items, 0, "Meer informatie", "https://www.politie.nl/aangifte-of-melding-doen/ik-wil-anoniem-iets-melden.html"));
        }

        /// <summary>
        /// Renders the profile card body. It shows only AALoading until userObj is set, and the
        /// early return skips everything else, including the police consultation card.
        /// </summary>
        private void RenderProfile(RenderTreeBuilder builder)
        {
            if (userObj == null)
            {
                builder.OpenComponent<AALoading>(0);
                builder.CloseComponent();
                return;
            }
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container m-0 p-0");
            builder.AddAttribute(3, "style", "width: 100%;");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row row-cols-auto");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "m-1 p-1");
            builder.AddAttribute(10, "style", "border-left-style:solid; border-left-color:orange");
            builder.OpenElement(11, "p");
            builder.AddContent(12, userObj.FirstName);
            builder.AddContent(13, " ");
            builder.AddContent(14, userObj.LastName);
            builder.CloseElement();
            builder.OpenElement(15, "p");
            builder.AddContent(16, userObj.NormalizedEmail);
            builder.CloseElement();
            builder.OpenElement(17, "p");
            builder.AddContent(18, userObj.StreetName);
            builder.AddContent(19, " ");
            builder.AddContent(20, userObj.HouseNumber);
            builder.CloseElement();
            builder.OpenElement(21, "p");
            builder.AddContent(22, userObj.PostCode);
            builder.AddContent(23, " ");
            builder.AddContent(24, userObj.City);
            builder.CloseElement();
            // The phone paragraph is optional; the name, email, address and postcode lines always
            // render, even when their values are empty.
            if (userObj.PhoneNumber != null)
            {
                builder.OpenElement(25, "p");
                builder.AddContent(26, userObj.PhoneNumber);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col text-right");
            // Each chip item's Value is a relative account-management path, and OnClick opens it
            // in the current tab.
            RenderChip(builder, 29, OnClick, items =>
            {
                RenderChipItem(items, 0, "Profiel bewerken", "/Identity/Account/Manage");
                RenderChipItem(items, 1, "Email wijzigen", "/Identity/Account/Manage/Email");
                RenderChipItem(items, 2, "Wachtwoord wijzigen", "/Identity/Account/Manage/ChangePassword");
                RenderChipItem(items, 3, "Persoonlijke data", "/Identity/Account/Manage/PersonalData");
            });
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The consultation-hours card appears only once wd is loaded and has a non-empty
            // description.
            if (wd != null && !string.IsNullOrEmpty(wd.wijkOmschrijving))
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "col mb-2");
                RenderCard(builder, 32, "Politie Inloop spreekuur", "/assets/img/clock_schedule.png", content =>
                {
                    content.OpenElement(0, "div");
                    content.AddAttribute(1, "class", "row");
                    content.OpenElement(2, "div");
                    content.AddAttribute(3, "class", "col m-2");
                    content.AddAttribute(4, "style", "width: 100%;");
                    content.OpenElement(5, "p");
                    // The description is inserted as HTML markup via MarkupString, not as encoded
                    // text, so any tags in it render as elements.
                    content.AddContent(6, (MarkupString)wd.wijkOmschrijving);
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                });
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Renders the alert-group card body. The container, row and column always render, and
        /// their contents switch between AALoading and the group details depending on userObj.
        /// </summary>
        private void RenderAlertGroups(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container m-0 p-0");
            builder.AddAttribute(2, "style", "width: 100%;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row row-cols-auto");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col");
            if (userObj == null)
            {
                builder.OpenComponent<AALoading>(7);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "m-1 p-1");
                builder.AddAttribute(10, "style", "border-left-style:solid; border-left-color:orange");
                // Each of the three lines (WhatsApp group, Facebook link, Twitter link) appears
                // only when its own value is non-null, so the bordered box can end up empty.
                if (userObj.AlertGroepId != null)
                {
                    builder.OpenElement(11, "p");
                    builder.AddMarkupContent(12, "<span class=\"fa fa-whatsapp px-2\" aria-hidden=\"true\"></span>Mijn buurt WhatsApp groep is ");
                    builder.OpenElement(13, "b");
                    builder.AddContent(14, userObj.AlertGroepId);
                    builder.AddContent(15, "!");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // The null-conditional also covers wd not yet being loaded, which hides both
                // social links.
                if (wd?.facebookUrl != null)
                {
                    RenderSocialLink(builder, 16, "fa fa-facebook-official", "Mijn wijk Facebook groep is ", wd.facebookUrl);
                }
                if (wd?.twitterUrl != null)
                {
                    RenderSocialLink(builder, 17, "fa-brands fa-x-twitter", "Mijn wijk Twitter account is ", wd.twitterUrl);
                }
                builder.CloseElement();
                // The re-add offer is shown only to users with a phone number.
                if (userObj.PhoneNumber != null)
                {
                    builder.OpenElement(18, "div");
                    builder.AddAttribute(19, "class", "alert alert-secondary mt-3");
                    builder.AddAttribute(20, "role", "alert");
                    builder.AddMarkupContent(21, "<span class=\"fa fa-info-circle px-2\" aria-hidden=\"true\"></span> Opnieuw aan je buurt WhatsApp groep toegevoegd worden?\r\n");
                    // The item has a null Value, so RenderChipItem sets no Value; clicking it
                    // calls OpenReAddReq, which only opens the request dialog.
                    RenderChip(builder, 22, OpenReAddReq, items => RenderChipItem(items, 0, "Vraag het hier aan", null));
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one social link paragraph inside its own region. The link text is the user's
        /// WijkId followed by "-Alert" and an external-link icon, not the URL. It reads userObj and
        /// so relies on callers that have checked it for null.
        /// </summary>
        private void RenderSocialLink(RenderTreeBuilder builder, int sequence, string icon, string label, string url)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "p");
            // The icon classes and the label are joined into raw markup, so they must be
            // markup-safe strings; both callers pass fixed literals.
            builder.AddMarkupContent(1, "<span class=\"" + icon + " px-2\" aria-hidden=\"true\"></span>" + label);
            builder.OpenElement(2, "b");
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "href", url);
            builder.AddAttribute(5, "target", "_blank");
            builder.OpenElement(6, "span");
            builder.AddContent(7, userObj.WijkId);
            builder.CloseElement();
            builder.AddMarkupContent(8, "-Alert&nbsp;<i class=\"fa fa-external-link-square fa-1\" aria-hidden=\"true\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static reporting-help card with phone and web links. Its chip opens the police reporting
        /// page in a new tab.
        /// </summary>
        private void RenderReportInfo(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"mb-2\">U kunt op verschillende manieren aangifte doen of iets melden aan de politie. </div>\r\n");
            builder.AddMarkupContent(1, "<div class=\"mb-2\"><h3>Belangrijke telefoonnummers en websites</h3>\r\n"
                + "Politie - spoed <a href=\"tel:112\">112</a><br>\r\n"
                + "Voor doven en slechthorenden <a href=\"tel:0900-8112\">0900-8112</a><br>\r\n"
                + "Geen spoed, wel politie? <a href=\"tel:0900-8844\">0900-8844</a><br>\r\n"
                + "Voor doven en slechthorenden <a href=\"tel:0900-1844\">0900-1844</a><br>\r\n"
                + "Informatie en aangifte doen <a href=\"tel:0900-8844\">0900-8844</a><br>\r\n"
                + "Voor doven en slechthorenden <a href=\"tel:0900-1844\">0900-1844</a><br>\r\n"
                + "<h3>Hulp en informatie via internet</h3>\r\n"
                + "<a href=\"https://www.politie.nl\" target=\"_blank\">www.politie.nl</a><br>\r\n"
                + "<a href=\"https://www.meldmisdaadanoniem.nl\" target=\"_blank\">www.meldmisdaadanoniem.nl</a><br>\r\n"
                + "<a href=\"https://www.slachtofferhulp.nl\" target=\"_blank\">www.slachtofferhulp.nl</a><br>\r\n"
                + "<a href=\"https://www.politiekeurmerk.nl\" target=\"_blank\">www.politiekeurmerk.nl</a><br><br>\r\n"
                + "Klik de knop hieronder voor meer informatie over de situatie die voor u van toepassing is, dan leest u waar en op welke manier dit het beste kan.\r\n"
                + "</div>\r\n");
            RenderChip(builder, 2, OnClickNewWindow, items =>
                RenderChipItem(items, 0, "Meer informatie", "https://www.politie.nl/aangifte-of-melding-doen"));
        }

        /// <summary>
        /// Wraps a fragment in two divs, the inner one with class card-body. The region lets the
        /// caller pick one sequence number while the frames inside restart at zero, so several
        /// calls in one parent do not clash.
        /// </summary>
        private static void RenderCardBody(RenderTreeBuilder builder, int sequence, RenderFragment body)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "card-body");
            builder.AddContent(3, body);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds an SfCard with a title-and-image header, then a separator-only CardContent, then
        /// a second CardContent holding the caller's fragment. Everything sits in a region keyed by
        /// the caller's sequence number.
        /// </summary>
        private static void RenderCard(RenderTreeBuilder builder, int sequence, string title, string imageUrl, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfCard>(0);
            builder.AddAttribute(1, "ID", "");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardHeader>(0);
                card.AddAttribute(1, "Title", title);
                card.AddAttribute(2, "SubTitle", "");
                card.AddAttribute(3, "ImageUrl", imageUrl);
                card.CloseComponent();
                card.OpenComponent<CardContent>(4);
                card.AddAttribute(5, "EnableSeparator", true);
                card.CloseComponent();
                card.OpenComponent<CardContent>(6);
                card.AddAttribute(7, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void RenderAuthorized(RenderTreeBuilder builder, int sequence, string roles, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddAttribute(1, "Roles", roles);
            // The authentication-state context is ignored and the same fragment is returned
            // whatever it holds. Roles is a comma-separated list, so "Admin,Gemeente" lets users
            // in either role see the content.
            builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)(context => content));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds an SfChip whose click handler and items come from the caller. Making the
        /// EventCallback with this as receiver makes the page re-render after the handler runs,
        /// which is how setting WaReqIsVisible in OpenReAddReq shows the dialog.
        /// </summary>
        private void RenderChip(RenderTreeBuilder builder, int sequence, Action<ChipEventArgs> onClick, RenderFragment items)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfChip>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(chip =>
            {
                chip.OpenComponent<ChipEvents>(0);
                chip.AddAttribute(1, "OnClick", EventCallback.Factory.Create<ChipEventArgs>(this, onClick));
                chip.CloseComponent();
                chip.OpenComponent<ChipItems>(2);
                chip.AddAttribute(3, "ChildContent", items);
                chip.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one ChipItem with the danger style. Value is set only when it is non-null, so
        /// handlers that read args.Value get a path or URL only from items that have one.
        /// </summary>
        private static void RenderChipItem(RenderTreeBuilder builder, int sequence, string text, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ChipItem>(0);
            builder.AddAttribute(1, "Text", text);
            if (value != null)
            {
                builder.AddAttribute(2, "Value", value);
            }
            builder.AddAttribute(3, "CssClass", "e-danger");
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Runs before the first render completes. Until its awaits finish, userObj and wd are null
        /// and the cards show their loading or reduced forms.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            if (authState != null)
            {
                user = authState.User;
                if (user != null && user.Identity.IsAuthenticated)
                {
                    // The identity name is the first choice for the id; a "sub" claim replaces it
                    // when there is one. For example, a principal with both a name and a sub claim
                    // is looked up by the sub value.
                    uid = user.Identity.Name;
                    if (user.HasClaim(x => x.Type == "sub"))
                    {
                        var claim = user.FindFirst("sub");
                        if (claim != null) uid = claim.Value;
                    }
                    // The lookups are chained: the neighbourhood call needs the WijkId of the
                    // loaded user, so it is skipped when no user came back.
                    if (uid != null) userObj = await AAUserService.GetUser(uid);
                    if (userObj != null) wd = await AADataService.GetWijkData(userObj.WijkId);
                }
            }
        }

        /// <summary>
        /// Chip handler that opens the clicked item's Value in the current tab through the
        /// browser's window.open.
        /// </summary>
        private void OnClick(ChipEventArgs args)
        {
            jsRuntime.InvokeAsync<object>("open", args.Value, "_self");
        }
        /// <summary>
        /// Same as OnClick, but the "_blank" target opens the value in a new tab; it is used for
        /// external information pages.
        /// </summary>
        private void OnClickNewWindow(ChipEventArgs args)
        {
            jsRuntime.InvokeAsync<object>("open", args.Value, "_blank");
        }
        /// <summary>
        /// The event arguments are not used. Setting the flag is enough because the chip's
        /// EventCallback re-renders the page, and the request dialog then receives Visible true.
        /// </summary>
        private void OpenReAddReq(ChipEventArgs args)
        {
            WaReqIsVisible = true;
        }
        /// <summary>
        /// The request dialog is closed before the call, and the result dialog opens only when the
        /// service returns true. The component re-renders when the handler reaches the await and
        /// again when its task ends; a failed request surfaces through that task, so the layout
        /// shows its error notice.
        /// </summary>
        private async Task WAReAddRequest()
        {
            WaReqIsVisible = false;
            // The request dialog can only be opened from the chip that RenderAlertGroups draws
            // after userObj has loaded, so userObj is set when this runs.
            WaResIsVisible = await AAUserService.WaReAddRequest(userObj.Id);
            StateHasChanged();
        }
        /// <summary>
        /// Cancel button of the request dialog; it hides the dialog without sending anything.
        /// </summary>
        private void CloseReAddReq()
        {
            WaReqIsVisible = false;
        }
        /// <summary>
        /// Ok button of the confirmation dialog; it hides the dialog, and the page re-renders
        /// through the button's EventCallback.
        /// </summary>
        private void CloseReAddRes()
        {
            WaResIsVisible = false;
        }
    }
}
