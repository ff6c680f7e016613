/*
 * Lists schedule monitor entries from BeheerService in a paged, sortable Syncfusion grid and
 * offers a button that fetches them again. OnInitializedAsync loads the rows, then requests an
 * access token and keeps its value in AccessToken. BuildRenderTree shows AALoading while sm is
 * null and the grid otherwise, with the reload button after either branch. AddColumn keeps the
 * column setup uniform and uses four sequence numbers per column.
 */
using RennoLia.Shared;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Syncfusion.Blazor.Grids;

namespace RennoLia.Client.Shared
{
    public class AAScheduler : ComponentBase
    {
        /// <summary>
        /// Null until the first fetch completes; its null state alone decides between spinner and
        /// grid.
        /// </summary>
        private List<ScheduleMonitor>? sm;

        [Inject]
        private IAccessTokenProvider TokenProvider { get; set; } = null!;

        [Inject]
        private BeheerService beheerService { get; set; } = null!;

        /// <summary>
        /// Null before OnInitializedAsync runs, then the token string, or empty when no token was
        /// granted.
        /// </summary>
        public string AccessToken { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (sm == null)
            {
                builder.OpenComponent<AALoading>(0);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfGrid<ScheduleMonitor>>(1);
                builder.AddAttribute(2, "DataSource", sm);
                builder.AddAttribute(3, "Width", "100%");
                builder.AddAttribute(4, "AllowPaging", true);
                builder.AddAttribute(5, "AllowSorting", true);
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(gridContent =>
                {
                    gridContent.OpenComponent<GridColumns>(7);
                    gridContent.AddAttribute(8, "ChildContent", (RenderFragment)(columns =>
                    {
                        // Each AddColumn call uses four sequence numbers from its start (9–12,
                        // 14–17, 19–22), leaving 13 and 18 for the spacer markup and 23 onward for
                        // the div below.
                        AddColumn(columns, 9, "Name", "Taak", "40%");
                        columns.AddMarkupContent(13, "\r\n\t\t\t");
                        AddColumn(columns, 14, "Result", "Resultaat", "20%");
                        columns.AddMarkupContent(18, "\r\n\t\t\t");
                        AddColumn(columns, 19, "LastRun", "Uitgevoerd", "40%");
                    }));
                    gridContent.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Outside the if/else, so the reload button is present while loading as well as beside
            // the grid.
            builder.OpenElement(23, "div");
            builder.OpenElement(24, "button");
            builder.AddAttribute(25, "class", "btn btn-danger m-3");
            // Binding to this component is what triggers the re-render; a click while a fetch is
            // still pending starts a second one, and whichever finishes last sets sm.
            builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshScheduleMonitor));
            builder.AddMarkupContent(27, "<li class=\"fa fa-refresh px-2\"></li> Opnieuw laden");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence for the column and sequence+1 to sequence+3 for its three attributes, so
        /// callers must leave that gap before the next number. Width is a CSS string such as "40%".
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, string width)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Field", field);
            builder.AddAttribute(sequence + 2, "HeaderText", headerText);
            builder.AddAttribute(sequence + 3, "Width", width);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // The grid is not rendered until this whole method finishes, token request included,
            // because the re-render follows the completed task.
            sm = await beheerService.GetScheduleMonitor();
            var tokenResult = await TokenProvider.RequestAccessToken();

            // Set to empty first so AccessToken holds a string even when TryGetToken fails, for
            // example when no token can be issued without a sign-in.
            AccessToken = string.Empty;

            if (tokenResult.TryGetToken(out var token))
            {
                AccessToken = token.Value;
            }
        }

        /// <summary>
        /// Fetches the rows again; the callback re-renders the grid once they are in.
        /// </summary>
        private async Task RefreshScheduleMonitor()
        {
            // sm is not cleared first, so the existing rows stay on screen while the request is
            // pending.
            sm = await beheerService.GetScheduleMonitor();
        }
    }
}
