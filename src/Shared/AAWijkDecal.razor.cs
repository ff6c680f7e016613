/*
 * Shows a signed-in user's neighbourhood page with the top crime figures for the latest available
 * month, plus cards for the neighbourhood agents and BOAs. OnInitializedAsync resolves a user id
 * from the authentication state, loads the neighbourhood data and the crime rows through
 * AADataService, and reduces the rows to at most three entries. BuildRenderTree reads the fields
 * that method fills and draws loading placeholders until they are set. RenderAgentList and
 * RenderBoaList feed each person through a card template into the shared RenderCard and
 * RenderSocialLink helpers. Clicks on list items or on the details chip open pages through
 * JavaScript interop.
 */
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using RennoLia.Shared;
using WijkAgentData = RennoLia.Shared.WijkAgentData;
using WijkBoaData = RennoLia.Shared.WijkBoaData;
using System.Globalization;

namespace RennoLia.Client.Shared
{
    /// <summary>
    /// The component builds its markup by hand in BuildRenderTree, so every element, component and
    /// attribute goes through RenderTreeBuilder calls with explicit sequence numbers.
    /// </summary>
    public class AAWijkDecal : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to every element so that scoped CSS selectors match the
        /// markup this component produces.
        /// </summary>
        private const string CssScope = "b-61v5903prr";

        [Inject] private IJSRuntime jsRuntime { get; set; }
        [Inject] private AADataService AADataService { get; set; }
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        /// <summary>
        /// Starts as an empty list, not null, and is replaced by the neighbourhood data's agent
        /// list once loading succeeds.
        /// </summary>
        private List<WijkAgentData.Wijkagentenn> walijst = new List<WijkAgentData.Wijkagentenn>();
        private List<WijkBoaData.WijkBoa> wblijst = new List<WijkBoaData.WijkBoa>();
        private List<WijkCijfers> wijkCijfers { get; set; }
        private Wijken wijkObject { get; set; }

        /// <summary>
        /// Stays null until OnInitializedAsync has loaded data for an authenticated user, and while
        /// it is null only the loading indicator is rendered.
        /// </summary>
        private WijkData wd;
        private string currentWijk;
        /// <summary>
        /// Month number from 1 to 12 for the crime figures shown. It is set together with the
        /// filtered wijkCijfers, so the header never reads the default of 0.
        /// </summary>
        private int currentMaand;

        /// <summary>
        /// Sequence numbers are fixed literals, not counters, so the diffing algorithm can match
        /// the same frames across renders. The two branches use disjoint numbers for the same
        /// reason.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container m-0 p-0");
            builder.AddAttribute(2, "style", "min-width: 230px;");
            builder.AddAttribute(3, CssScope);
            if (wd == null)
            {
                builder.OpenComponent<AALoading>(4);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "row mb-2");
                builder.AddAttribute(7, CssScope);
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "col-12");
                builder.AddAttribute(10, CssScope);
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "m-2");
                builder.AddAttribute(13, "style", "width: 100%;");
                builder.AddAttribute(14, CssScope);
                // wijkCijfers is assigned after wd inside OnInitializedAsync, so an intermediate
                // render can show the people lists while the figures still show a loading
                // indicator.
                if (wijkCijfers == null)
                {
                    builder.OpenComponent<AALoading>(15);
                    builder.CloseComponent();
                }
                else
                {
                    RenderCijfers(builder, 16);
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "row m-2");
                // Passes masonry layout options as a JSON attribute for client-side script to
                // read.
                builder.AddAttribute(22, "data-masonry", "{\"percentPosition\": true }");
                builder.AddAttribute(23, CssScope);
                if (walijst != null)
                {
                    RenderAgentList(builder, 24);
                }
                else
                {
                    builder.OpenComponent<AALoading>(25);
                    builder.CloseComponent();
                }
                if (wblijst != null)
                {
                    RenderBoaList(builder, 26);
                }
                else
                {
                    builder.OpenComponent<AALoading>(27);
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the header with neighbourhood name and month, a grid of the filtered figures, a
        /// "more details" chip and a disclaimer. The caller's sequence number opens a region, so
        /// the numbering inside starts at 0 without clashing with BuildRenderTree.
        /// </summary>
        private void RenderCijfers(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-inline-block");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "h4");
            builder.AddAttribute(4, CssScope);
            // For example, with a name of "Centrum" and currentMaand 3 under a Dutch culture, the
            // header reads "Misdaadcijfers Centrum maart".
            builder.AddContent(5, "Misdaadcijfers " + currentWijk + " " + getMonthName(currentMaand));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<SfGrid<WijkCijfers>>(6);
            builder.AddAttribute(7, "DataSource", wijkCijfers);
            builder.AddAttribute(8, "Width", "100%");
            // Grid columns and templates are given as nested RenderFragments. Each lambda gets its
            // own builder, so its sequence numbers restart at 0.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridColumns>(0);
                grid.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(0);
                    columns.AddAttribute(1, "Field", "Titel");
                    columns.AddAttribute(2, "HeaderText", "Type criminaliteit");
                    columns.CloseComponent();
                    columns.OpenComponent<GridColumn>(3);
                    columns.AddAttribute(4, "Field", "Aantal");
                    columns.AddAttribute(5, "HeaderText", "Aangiftes");
                    columns.AddAttribute(6, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                    columns.AddAttribute(7, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    columns.AddAttribute(8, "Width", "100px");
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
                grid.OpenComponent<GridTemplates>(2);
                // Shown by the grid when the filtered list has no rows, for instance when every
                // figure for the chosen month is zero.
                grid.AddAttribute(3, "EmptyRecordTemplate", (RenderFragment<EmptyRecordTemplateContext>)(context => empty =>
                {
                    empty.OpenElement(0, "span");
                    empty.AddAttribute(1, CssScope);
                    empty.AddContent(2, "Op dit moment geen data beschikbaar");
                    empty.CloseElement();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfChip>(10);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(chip =>
            {
                chip.OpenComponent<ChipEvents>(0);
                // Clicking anywhere on the chip group navigates to /mijnwijk through
                // OnDetailsClick.
                chip.AddAttribute(1, "OnClick", EventCallback.Factory.Create<ChipEventArgs>(this, OnDetailsClick));
                chip.CloseComponent();
                chip.OpenComponent<ChipItems>(2);
                chip.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<ChipItem>(0);
                    items.AddAttribute(1, "Text", "Meer details");
                    items.AddAttribute(2, "CssClass", "e-danger");
                    items.CloseComponent();
                }));
                chip.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<CCDisclaimer>(12);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Lists the agents in a half-width column on large and medium screens. Each item is
        /// rendered by RenderAgentCard, and a click goes to OnWaSelect.
        /// </summary>
        private void RenderAgentList(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-6 col-md-6 col-sm-12");
            builder.AddAttribute(2, "style", "width: 100%;");
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "h4");
            builder.AddAttribute(5, CssScope);
            builder.AddContent(6, currentWijk + " wijkagent(en)");
            builder.CloseElement();
            // The list's "uid" and "naam" fields serve as item id and display text, and items are
            // sorted ascending.
            builder.OpenComponent<SfListView<WijkAgentData.Wijkagentenn>>(7);
            builder.AddAttribute(8, "ID", "List");
            builder.AddAttribute(9, "DataSource", walijst);
            builder.AddAttribute(10, "CssClass", "e-list-template");
            builder.AddAttribute(11, "SortOrder", Syncfusion.Blazor.Lists.SortOrder.Ascending);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(list =>
            {
                list.OpenComponent<ListViewFieldSettings<WijkAgentData.Wijkagentenn>>(0);
                list.AddAttribute(1, "Id", "uid");
                list.AddAttribute(2, "Text", "naam");
                list.CloseComponent();
                list.OpenComponent<ListViewTemplates<WijkAgentData.Wijkagentenn>>(3);
                // The template adapts each agent into the card builder, and the agent's fields
                // decide which social links appear.
                list.AddAttribute(4, "Template", (RenderFragment<WijkAgentData.Wijkagentenn>)(agent => card => RenderAgentCard(card, agent)));
                list.CloseComponent();
                list.OpenComponent<ListViewEvents<WijkAgentData.Wijkagentenn>>(5);
                list.AddAttribute(6, "Clicked", EventCallback.Factory.Create<ClickEventArgs<WijkAgentData.Wijkagentenn>>(this, OnWaSelect));
                list.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same structure as RenderAgentList, but for the BOAs: items are drawn by RenderBoaCard
        /// and clicks go to OnWbSelect.
        /// </summary>
        private void RenderBoaList(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-6 col-md-6 col-sm-12");
            builder.AddAttribute(2, "style", "width: 100%;");
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "h4");
            builder.AddAttribute(5, CssScope);
            builder.AddContent(6, currentWijk + " wijkboa(s)");
            builder.CloseElement();
            builder.OpenComponent<SfListView<WijkBoaData.WijkBoa>>(7);
            builder.AddAttribute(8, "ID", "List");
            builder.AddAttribute(9, "DataSource", wblijst);
            builder.AddAttribute(10, "CssClass", "e-list-template");
            builder.AddAttribute(11, "SortOrder", Syncfusion.Blazor.Lists.SortOrder.Ascending);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(list =>
            {
                list.OpenComponent<ListViewFieldSettings<WijkBoaData.WijkBoa>>(0);
                list.AddAttribute(1, "Id", "uid");
                list.AddAttribute(2, "Text", "naam");
                list.CloseComponent();
                list.OpenComponent<ListViewTemplates<WijkBoaData.WijkBoa>>(3);
                list.AddAttribute(4, "Template", (RenderFragment<WijkBoaData.WijkBoa>)(boa => card => RenderBoaCard(card, boa)));
                list.CloseComponent();
                list.OpenComponent<ListViewEvents<WijkBoaData.WijkBoa>>(5);
                list.AddAttribute(6, "Clicked", EventCallback.Factory.Create<ClickEventArgs<WijkBoaData.WijkBoa>>(this, OnWbSelect));
                list.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Uses the agent's photo URL when present and a bundled placeholder image otherwise.
        /// </summary>
        private static void RenderAgentCard(RenderTreeBuilder builder, WijkAgentData.Wijkagentenn agent)
        {
            var foto = !string.IsNullOrEmpty(agent.afbeelding.url) ? agent.afbeelding.url : "/assets/img/wijkagent.png";
            RenderCard(builder, foto, agent.naam, agent.werkgebied, links =>
            {
                if (!string.IsNullOrEmpty(agent.facebookUrl))
                {
                    // Each optional link has its own fixed sequence number, so an absent link does
                    // not shift the numbering of the ones after it.
                    RenderSocialLink(links, 30, agent.facebookUrl, "fa fa-facebook fa-4x fa-fw");
                }
                if (!string.IsNullOrEmpty(agent.twitter.accountNaam))
                {
                    // Twitter stores only an account name here, so the profile URL is built by
                    // prefixing it.
                    RenderSocialLink(links, 31, "https://twitter.com/" + agent.twitter.accountNaam, "fa-brands fa-x-twitter fa-4x fa-fw");
                }
                if (!string.IsNullOrEmpty(agent.instagramUrl))
                {
                    RenderSocialLink(links, 32, agent.instagramUrl, "fa fa-instagram fa-4x fa-fw");
                }
                // The YouTube link and the contact link are always shown. The contact link appends
                // a fragment to the agent's own page URL.
                RenderSocialLink(links, 33, "https://www.youtube.com/user/politie", "fa fa-youtube fa-4x fa-fw");
                links.AddContent(34, " ");
                RenderSocialLink(links, 35, agent.url + "#contactformulier", "fa fa-envelope fa-4x fa-fw");
            });
        }

        /// <summary>
        /// Unlike agents, a BOA's image field holds a file name that is resolved under
        /// /images/boas/, and e-mail produces a mailto link.
        /// </summary>
        private static void RenderBoaCard(RenderTreeBuilder builder, WijkBoaData.WijkBoa boa)
        {
            var foto = !string.IsNullOrEmpty(boa.afbeelding) ? "/images/boas/" + boa.afbeelding : "/assets/img/aa_boa.jpg";
            RenderCard(builder, foto, boa.naam, boa.werkgebied, links =>
            {
                if (!string.IsNullOrEmpty(boa.facebookUrl))
                {
                    RenderSocialLink(links, 30, boa.facebookUrl, "fa fa-facebook fa-4x fa-fw");
                }
                if (!string.IsNullOrEmpty(boa.twitterUrl))
                {
                    RenderSocialLink(links, 31, boa.twitterUrl, "fa-brands fa-x-twitter fa-4x fa-fw");
                }
                if (!string.IsNullOrEmpty(boa.instagramUrl))
                {
                    RenderSocialLink(links, 32, boa.instagramUrl, "fa fa-instagram fa-4x fa-fw");
                }
                if (!string.IsNullOrEmpty(boa.email))
                {
                    RenderSocialLink(links, 33, "mailto:" + boa.email, "fa fa-envelope fa-4x fa-fw");
                }
                RenderSocialLink(links, 34, "https://www.youtube.com/user/MunicipalityChannel", "fa fa-youtube fa-4x fa-fw");
            });
        }

        /// <summary>
        /// Shared card layout: photo, name, work area, then a social-icons container whose content
        /// comes from the links callback. That callback writes into the same builder at sequence 30
        /// and above, after the card's own numbers.
        /// </summary>
        private static void RenderCard(RenderTreeBuilder builder, string foto, string naam, string werkgebied, Action<RenderTreeBuilder> links)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "p-2 m-3");
            builder.AddAttribute(2, "style", "min-height: 160px;");
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-lg-inline-block");
            builder.AddAttribute(6, CssScope);
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, CssScope);
            builder.OpenElement(9, "img");
            builder.AddAttribute(10, "class", "rounded-circle");
            builder.AddAttribute(11, "src", foto);
            builder.AddAttribute(12, "style", "max-width: 60px; padding-right: 5px;");
            builder.AddAttribute(13, CssScope);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddContent(14, " ");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "d-lg-inline-block");
            builder.AddAttribute(17, CssScope);
            builder.OpenElement(18, "span");
            builder.AddAttribute(19, "class", "e-list-item-header");
            builder.AddAttribute(20, CssScope);
            builder.AddContent(21, naam);
            builder.CloseElement();
            builder.AddContent(22, " ");
            builder.OpenElement(23, "span");
            builder.AddAttribute(24, "class", "text e-text-content");
            builder.AddAttribute(25, CssScope);
            builder.AddContent(26, werkgebied);
            builder.CloseElement();
            builder.AddContent(27, " ");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "social-icons");
            builder.AddAttribute(30, CssScope);
            // The callback runs inside the still-open social-icons div, so the links become its
            // children.
            links(builder);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one icon link that opens in a new tab. Each call is wrapped in a region keyed by
        /// the caller's sequence, so repeated calls can reuse the inner numbers 0 to 9.
        /// </summary>
        private static void RenderSocialLink(RenderTreeBuilder builder, int sequence, string href, string icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "text e-text-content");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "href", href);
            builder.AddAttribute(5, "target", "_blank");
            builder.AddAttribute(6, CssScope);
            builder.OpenElement(7, "i");
            builder.AddAttribute(8, "class", icon);
            builder.AddAttribute(9, CssScope);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Runs only once. If the user is not authenticated, nothing is loaded, wd stays null and
        /// the page keeps showing the loading indicator.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var user = (await AuthenticationStateProvider.GetAuthenticationStateAsync()).User;
            if (user.Identity.IsAuthenticated == true)
            {
                var uid = user.Identity.Name;
                // The "sub" claim, when present, takes precedence over Identity.Name as the id
                // sent to the data service.
                if (user.HasClaim(x => x.Type == "sub") == true)
                {
                    var subClaim = user.FindFirst("sub");
                    if (subClaim != null)
                        uid = subClaim.Value;
                }
                wd = await AADataService.GetWijkDataForUser(uid);
                // Both lists come from the same neighbourhood data object, so they are replaced
                // here in one step before the next render.
                walijst = wd.wjkAgenten;
                wblijst = wd.wjkBoas;
                wijkCijfers = await AADataService.GetWijkMisdaadCijfers(uid);
                // The neighbourhood is identified from the first row whose area code starts with
                // "WK". First requires at least one such row, otherwise it throws
                // InvalidOperationException.
                var districtRow = wijkCijfers.Where(w => w.WijkBuurtCode.StartsWith("WK")).First();
                wijkObject = await AADataService.GetWijk(districtRow.WijkId);
                currentWijk = wijkObject.wijkNaam;
                // Chooses the latest year with data. If the current year has no rows at all, it
                // falls back to the previous year. In either case the month is the highest month
                // present for that year across all rows.
                var currentJaar = System.DateTime.Now.Year;
                // For example, early in a year with no rows yet for that year, currentJaar becomes
                // last year, and if last year's rows go up to month 12, currentMaand becomes 12.
                if (wijkCijfers.Where(w => w.Jaar == System.DateTime.Now.Year).Count() == 0)
                {
                    currentJaar = System.DateTime.Now.Year - 1;
                    currentMaand = wijkCijfers.Where(w => w.Jaar == System.DateTime.Now.Year - 1).Max(w => w.Maand);
                }
                else
                {
                    currentMaand = wijkCijfers.Where(w => w.Jaar == System.DateTime.Now.Year).Max(w => w.Maand);
                }
                // Keeps only neighbourhood-level rows ("WK") for the chosen month and year with a
                // positive count, and drops the "0.0.0" code. It strips the code text out of each
                // title, sorts by count descending and keeps the top three. A row of another year
                // fails the ternary, so the chosen year is enforced here too.
                wijkCijfers = wijkCijfers.Where(w => w.CijferCode != "0.0.0" && w.WijkBuurtCode.StartsWith("WK") && w.Maand == currentMaand && (w.Jaar == currentJaar ? w.Aantal > 0 : false)).Select(m => new WijkCijfers() { Titel = m.Titel.Replace(m.CijferCode,""), Aantal = m.Aantal }).OrderByDescending(o => o.Aantal).Take(3).ToList();
            }
        }

        /// <summary>
        /// Opens the clicked agent's page in a new browser tab through window.open. Clicks that
        /// carry no item data are ignored.
        /// </summary>
        public void OnWaSelect(ClickEventArgs<WijkAgentData.Wijkagentenn> args)
        {
            if (args.ItemData != null)
            {
                var url = args.ItemData.url;

                jsRuntime.InvokeAsync<object>("open", url, "_blank");
            }
        }

        /// <summary>
        /// A BOA with a URL opens it in a new tab. Without one, the browser navigates to the
        /// general BOA page in the same tab.
        /// </summary>
        public void OnWbSelect(ClickEventArgs<WijkBoaData.WijkBoa> args)
        {
            if(args.ItemData != null)
            {
                var url = args.ItemData.url;
                if(!string.IsNullOrEmpty(url))
                {
                    jsRuntime.InvokeAsync<object>("open", url, "_blank");
                }
                else
                {
                    jsRuntime.InvokeAsync<object>("open", "/wijkagenten/wb", "_self");
                }
            }
        }

        /// <summary>
        /// Returns the month name in the current culture, so the header language follows the
        /// culture the app runs under.
        /// </summary>
        private static string getMonthName(int month)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
        }
        /// <summary>
        /// Navigates within the same tab to the user's neighbourhood page, whichever chip item was
        /// clicked.
        /// </summary>
        private void OnDetailsClick(ChipEventArgs args)
        {
            jsRuntime.InvokeAsync<object>("open", "/mijnwijk", "_self");
        }
    }
}
