/*
 * Shows a two-tab page: one tab lists Wijkagenten and the other lists Wijkboa's, and the second
 * tab opens when the route ends in "wb". OnParametersSet turns the optional route segment into
 * SelectedIndex, which BuildRenderTree passes to the SfTab as its selected item. Each TabItem gets
 * a header template with a logo and a title, and a content template that hosts a shared list
 * component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Navigations;


namespace RennoLia.Client.Pages
{
    [Route("/wijkagenten")]
    [Route("/wijkagenten/{def}")]

    public class Wijkagenten : ComponentBase
    {
        /// <summary>
        /// Attribute name added, without a value, to every element this component writes. The
        /// literal markup strings repeat it by hand, so changing the constant alone leaves them out
        /// of step.
        /// </summary>
        private const string ScopeAttribute = "b-bre5jpzhoh";

        [Parameter]
        public string def { get; set; }
        public int SelectedIndex { get; set; }

        protected override void OnParametersSet()
        {
            // Example: /wijkagenten/wb selects index 1, the second tab. On /wijkagenten, def is
            // null and, like any other value, selects index 0.
            if (def == "wb")
            {
                SelectedIndex = 1;
            }
            else
            {
                SelectedIndex = 0;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "team");
            builder.AddAttribute(2, "class", "section-padding");
            builder.AddAttribute(3, ScopeAttribute);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container");
            builder.AddAttribute(6, ScopeAttribute);

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row");
            builder.AddAttribute(9, ScopeAttribute);

            // Nested render fragments build the tab tree: SfTab holds TabItems, which holds the
            // two TabItem components. The numbering continues through the lambdas.
            builder.OpenComponent<SfTab>(10);
            builder.AddAttribute(11, "SelectedItem", SelectedIndex);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<TabItems>(13);
                tabs.AddAttribute(14, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<TabItem>(15);
                    items.AddAttribute(16, "HeaderTemplate", (RenderFragment)(header =>
                    {
                        header.AddMarkupContent(17, "<img src=\"/assets/img/pol_logo_32.png\" height=\"24\" b-bre5jpzhoh>\r\n                            ");
                        header.AddMarkupContent(18, "<div class=\"tabheader\" b-bre5jpzhoh><h3 b-bre5jpzhoh>Wijkagenten</h3></div>");
                    }));
                    items.AddAttribute(19, "ContentTemplate", (RenderFragment)(content =>
                    {
                        content.OpenComponent<Shared.AAWijkAgentenLijst>(20);
                        content.CloseComponent();
                    }));
                    items.CloseComponent();

                    items.AddMarkupContent(21, "\r\n                    ");

                    items.OpenComponent<TabItem>(22);
                    items.AddAttribute(23, "HeaderTemplate", (RenderFragment)(header =>
                    {
                        header.AddMarkupContent(24, "<img src=\"/assets/img/boa_logo_32.png\" height=\"24\" b-bre5jpzhoh>\r\n                            ");
                        header.AddMarkupContent(25, "<div class=\"tabheader\" b-bre5jpzhoh><h3 b-bre5jpzhoh>Wijkboa's</h3></div>");
                    }));
                    items.AddAttribute(26, "ContentTemplate", (RenderFragment)(content =>
                    {
                        content.OpenComponent<Shared.AAWijkBOAs>(27);
                        content.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(28, "\r\n\r\n");
            // The style block is emitted after the section and carries the same attribute. Its
            // .tabheader rule sets the margins of the title div in each tab header template.
            builder.AddMarkupContent(29, "<style b-bre5jpzhoh>\r\n    .tabheader {\r\n        margin-top: 1px;\r\n        margin-left: 5px;\r\n    }\r\n\r\n</style>");
        }
    }  
}
