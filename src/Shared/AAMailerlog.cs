/*
 * Shows the log text of one newsletter in a scrollable box that fills only when Refresh is
 * clicked. Nothing is fetched during initialization, so the box stays empty until the first click;
 * each click fetches the newsletter by id and replaces the text.
 */
using System.Net.Http.Json;
using RennoLia.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RennoLia.Client.Shared
{
    public class AAMailerlog : ComponentBase
    {
        [Inject]
        HttpClient? Http {get; set; }

        [Parameter]
        public string width { get; set; }

        [Parameter]
        public string height { get; set; }

        [Parameter]
        public int nbid { get; set; }

        public Nieuwsbrief nb = new Nieuwsbrief();

        string? targetdata;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Width and height are concatenated as given, so they need CSS units, e.g. "400px".
            // column-reverse keeps the scroll anchored at the bottom, where the end of the text
            // sits.
            builder.AddAttribute(1, "style", "width: " + width + "; height: " + height + "; overflow-y: scroll; display: flex; flex-direction: column-reverse;");
            builder.AddContent(2, targetdata);
            builder.CloseElement();
            builder.AddMarkupContent(3, "\r\n");
            builder.OpenElement(4, "button");
            builder.AddAttribute(5, "class", "btn btn-border");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetLogUpdate));
            builder.AddContent(7, "Refresh");
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Requests "api/Nieuwsbrief/" plus the id; for example, nbid 7 gives "api/Nieuwsbrief/7".
        /// A null body shows "No data", while a failed request throws out of the click handler.
        /// </summary>
        async Task GetLogUpdate()
        {
            var result = await Http!.GetFromJsonAsync<Nieuwsbrief>("api/Nieuwsbrief/" + nbid);

            if (result != null)
            {
                targetdata = result.TargetData;
            }
            else
            {
                targetdata = "No data";
            }
            StateHasChanged();
        }
    }
}
