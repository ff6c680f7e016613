/*
 * Renders an admin-only dashboard at /beheer with three parts: a full-width row of links to the
 * management pages, a grid of scheduled job results, and two counts of pending sign-ups.
 * BuildRenderTree lays out a four-column Syncfusion dashboard and hands each panel to a helper.
 * OnInitializedAsync fills the three fields those helpers read. Until the data arrives, the
 * schedule panel shows a loading message and the counts show zero. The refresh button re-fetches
 * only the schedule rows, and the component re-renders afterwards so the new rows appear.
 */
using RennoLia.Shared;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Layouts;

namespace RennoLia.Client.Pages.Beheer
{
    [Authorize(Roles = "Admin")]
    [Route("/beheer")]
    public class Beheer : ComponentBase
    {
        /// <summary>
        /// Schedule rows for the grid. Null means not yet loaded, and the schedule panel then shows
        /// its loading text instead of the grid; a null result from the service keeps that text
        /// showing.
        /// </summary>
        List<ScheduleMonitor> sm;
        /// <summary>
        /// This count and the one below stay 0 until OnInitializedAsync sets them, so a zero
        /// appears both while loading and when there is truly nothing to report.
        /// </summary>
        int waitingtobeadded;
        int addressproblems;
        [Inject] private AAUserService AAUserService { get; set; }
        [Inject] private BeheerService BeheerService { get; set; }

        /// <summary>
        /// Sequence numbers are literals that increase through this method and its helpers.
        /// Blazor's diff matches frames by these numbers between renders, so each number must stay
        /// tied to its call site and must not be computed or shared with another site.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-12\"><div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Website beheer</h2>\r\n                <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div></div></div></div>\r\n");
            // With Columns set to 4, the menu panel (SizeX 4) fills the first row. The two panels
            // that are two columns wide sit side by side from row 1, each two rows tall.
            builder.OpenComponent<SfDashboardLayout>(1);
            builder.AddAttribute(2, "Columns", 4);
            builder.AddAttribute(3, "CellAspectRatio", 1.5);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<DashboardLayoutPanels>(5);
                layout.AddAttribute(6, "ChildContent", (RenderFragment)(panels =>
                {
                    // The order of these calls only sets the order of output; each panel's
                    // position comes from its own Column and Row values.
                    BuildMenuPanel(panels);
                    panels.AddMarkupContent(16, "\r\n        ");
                    BuildSchedulePanel(panels);
                    panels.AddMarkupContent(51, "\r\n        ");
                    BuildInfoPanel(panels);
                }));
                layout.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(73, "\r\n\r\n");
            // Centres the Syncfusion panel headers and contents and tints the headers. It is
            // emitted after the layout as part of the same component output.
            builder.AddMarkupContent(74, "<style>\r\n    .e-panel-header {\r\n        background-color: rgba(0, 0, 0, .1);\r\n        text-align: center;\r\n    }\r\n\r\n    .e-panel-content {\r\n        text-align: center;\r\n        margin-top: 10px;\r\n    }\r\n</style>");
        }

        /// <summary>
        /// Row 0, spanning all four columns. The content is one static markup string with an icon
        /// link per admin page, so adding or removing a page means editing that string.
        /// </summary>
        private void BuildMenuPanel(RenderTreeBuilder panels)
        {
            panels.OpenComponent<DashboardLayoutPanel>(7);
            panels.AddAttribute(8, "Column", 0);
            panels.AddAttribute(9, "Row", 0);
            panels.AddAttribute(10, "SizeX", 4);
            panels.AddAttribute(11, "SizeY", 1);
            panels.AddAttribute(12, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.AddMarkupContent(13, "<div>Main menu</div>");
            }));
            panels.AddAttribute(14, "ContentTemplate", (RenderFragment)(content =>
            {
                content.AddMarkupContent(15, "<div class=\"container-fluid mb-2\"><div class=\"row justify-content-center row-cols-auto\"><div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/articles\"><i class=\"fa fa-newspaper\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Artikelen</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/sitemanager\"><i class=\"fa fa-map-marker\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Sitemanager</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/wijkmanager\"><i class=\"fa fa-building\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Wijkmanager</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/alertgroepen\"><i class=\"fa fa-whatsapp\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Alertgroepen</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/groupmappings\"><i class=\"fa fa-sitemap\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Addressmappings</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/gebruikers\"><i class=\"fa fa-user\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Gebruikers</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/polapimanager\"><i class=\"fa fa-plug\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>API Manager</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/map\"><i class=\"fa fa-map\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Kaart</small></div>\r\n\t\t\t\t\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/nieuwsbrief\"><i class=\"fa fa-newspaper\"></i></a></div>\r\n\t\t\t\t\t\t\t<small>Mailings</small></div></div></div>");
            }));
            panels.CloseComponent();
        }

        /// <summary>
        /// Occupies columns 0–1 of rows 1–2. Its content fragment reads sm each time it renders, so
        /// after sm is replaced, a re-render shows the new rows.
        /// </summary>
        private void BuildSchedulePanel(RenderTreeBuilder panels)
        {
            panels.OpenComponent<DashboardLayoutPanel>(17);
            panels.AddAttribute(18, "Column", 0);
            panels.AddAttribute(19, "Row", 1);
            panels.AddAttribute(20, "SizeX", 2);
            panels.AddAttribute(21, "SizeY", 2);
            panels.AddAttribute(22, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.AddMarkupContent(23, "<span>Schedule monitor</span>");
            }));
            panels.AddAttribute(24, "ContentTemplate", (RenderFragment)(content =>
            {
                if (sm == null)
                {
                    content.AddMarkupContent(25, "<p>Schedule data laden...</p>");
                }
                else
                {
                    // The grid binds to the list held in sm; a refresh swaps in a new list
                    // reference rather than changing the old list in place.
                    content.OpenComponent<SfGrid<ScheduleMonitor>>(26);
                    content.AddAttribute(27, "DataSource", sm);
                    content.AddAttribute(28, "Width", "100%");
                    content.AddAttribute(29, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridColumns>(30);
                        grid.AddAttribute(31, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(32);
                            // Field strings are matched to ScheduleMonitor property names, so
                            // renaming a property there requires changing the matching string
                            // here.
                            columns.AddAttribute(33, "Field", "Name");
                            columns.AddAttribute(34, "HeaderText", "Naam");
                            columns.AddAttribute(35, "Width", "200px");
                            columns.CloseComponent();
                            columns.AddMarkupContent(36, "\r\n\t\t\t\t\t\t\t");
                            columns.OpenComponent<GridColumn>(37);
                            columns.AddAttribute(38, "Field", "Result");
                            columns.AddAttribute(39, "HeaderText", "Resultaat");
                            columns.AddAttribute(40, "Width", "50px");
                            columns.CloseComponent();
                            columns.AddMarkupContent(41, "\r\n\t\t\t\t\t\t\t");
                            columns.OpenComponent<GridColumn>(42);
                            columns.AddAttribute(43, "Field", "LastRun");
                            columns.AddAttribute(44, "HeaderText", "Uitgevoerd");
                            columns.AddAttribute(45, "Width", "150px");
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    content.CloseComponent();
                }
                // The button is rendered after both branches, so a reload can be requested even
                // while the loading text is still shown.
                content.OpenElement(46, "div");
                content.OpenElement(47, "button");
                content.AddAttribute(48, "class", "btn btn-danger m-3");
                // Passing this as the receiver makes the framework re-render the component once
                // the returned task completes, which is what makes the new sm visible.
                content.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RefreshScheduleMonitor()));
                content.AddMarkupContent(50, "<li class=\"fa fa-refresh px-2\"></li> Opnieuw laden");
                content.CloseElement();
                content.CloseElement();
            }));
            panels.CloseComponent();
        }

        /// <summary>
        /// Occupies columns 2–3 of rows 1–2, beside the schedule panel. Each label is static
        /// markup, and the cell next to it writes the matching count field as text.
        /// </summary>
        private void BuildInfoPanel(RenderTreeBuilder panels)
        {
            panels.OpenComponent<DashboardLayoutPanel>(52);
            panels.AddAttribute(53, "Column", 2);
            panels.AddAttribute(54, "Row", 1);
            panels.AddAttribute(55, "SizeX", 2);
            panels.AddAttribute(56, "SizeY", 2);
            panels.AddAttribute(57, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.AddMarkupContent(58, "<div>Infoboard</div>");
            }));
            panels.AddAttribute(59, "ContentTemplate", (RenderFragment)(content =>
            {
                content.OpenElement(60, "div");
                content.AddAttribute(61, "class", "container");
                content.OpenElement(62, "div");
                content.AddAttribute(63, "class", "row row-cols-2");
                content.AddMarkupContent(64, "<div class=\"col-8 text-left\">Nieuwe aanmeldingen toevoegen aan WhatsApp</div>\r\n\t\t\t\t\t\t");
                content.OpenElement(65, "div");
                content.AddAttribute(66, "class", "col-4");
                content.AddContent(67, waitingtobeadded);
                content.CloseElement();
                content.AddMarkupContent(68, "\r\n\t\t\t\t\t\t");
                content.AddMarkupContent(69, "<div class=\"col-8 text-left\">Nieuwe aanmeldingen waarvan adresgegevens niet kloppen</div>\r\n\t\t\t\t\t\t");
                content.OpenElement(70, "div");
                content.AddAttribute(71, "class", "col-4");
                content.AddContent(72, addressproblems);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            panels.CloseComponent();
        }

        /// <summary>
        /// The schedule rows and the two counts are awaited one after the other, so each request
        /// starts only when the one before has returned.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // If any of these calls throws, the awaits after it do not run, so the remaining
            // fields keep their defaults (null or 0).
            sm = await BeheerService.GetScheduleMonitor();
            waitingtobeadded = await AAUserService.CountWaitingToBeAdded();
            addressproblems = await AAUserService.CountAddressProblems();
        }
        /// <summary>
        /// Re-fetches only the schedule rows. The two counts keep their values from initialization
        /// until the page itself is loaded again.
        /// </summary>
        private async Task RefreshScheduleMonitor()
        {
            sm = await BeheerService.GetScheduleMonitor();
        }
    }
}
