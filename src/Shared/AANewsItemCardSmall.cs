/*
 * Renders a compact news card with the same parameters and link-target handling as AANewsItemCard.
 * The content is split into two full-width columns: one holds the linked teaser image and category
 * badge, the other holds the title, subtitle, intro, share buttons and read-more button. The row
 * centres its items vertically, and the image has no inline sizing style. OpenInNewWindow is
 * turned into linkTarget once during initialization, and every link uses it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Shared
{
    public class AANewsItemCardSmall : ComponentBase
    {
        /// <summary>
        /// Written as a bare attribute on every element of this card, so style rules keyed to it
        /// apply only here.
        /// </summary>
        private const string CssScope = "b-vmizi07m87";

        [Parameter]
        public string Category { get; set; }
        [Parameter]
        public string TeaserPath { get; set; }

        [Parameter]
        public string Title { get; set; }
        [Parameter]
        public string Subtitle { get; set; }

        [Parameter]
        public string IntroText { get; set; }

        [Parameter]
        public string ArticleLink { get; set; }

        [Parameter]
        public string ShareURL { get; set; }

        [Parameter]
        public string Hashtags { get; set; }

        /// <summary>
        /// Defaults to true, so a parent that leaves it unset gets links with target "_blank".
        /// </summary>
        [Parameter]
        public bool OpenInNewWindow { get; set; } = true;

        /// <summary>
        /// Computed only in OnInitializedAsync. A later change to OpenInNewWindow on the same
        /// instance leaves this value as it was.
        /// </summary>
        private string linkTarget = "_self";

        protected override async Task OnInitializedAsync()
        {
            // Example: OpenInNewWindow true sets "_blank"; false leaves "_self" for the image
            // link, title link and read-more button.
            if (OpenInNewWindow)
                linkTarget = "_blank";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Five elements open here and stay open until the end of the method. Each column below
            // opens and closes its own elements in between.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "bg-light py-3 py-xl-4");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container overflow-hidden");
            builder.AddAttribute(5, CssScope);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row gy-5");
            builder.AddAttribute(8, CssScope);
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-12");
            builder.AddAttribute(11, CssScope);
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row align-items-center gy-3 gy-md-0 gx-xl-5");
            builder.AddAttribute(14, CssScope);

            // image column
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "col-12");
            builder.AddAttribute(17, CssScope);
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "img-wrapper position-relative hcf-transform");
            builder.AddAttribute(20, CssScope);
            // The anchor surrounds the badge and image, so both lead to ArticleLink.
            builder.OpenElement(21, "a");
            builder.AddAttribute(22, "href", ArticleLink);
            builder.AddAttribute(23, "target", linkTarget);
            builder.AddAttribute(24, CssScope);
            builder.OpenElement(25, "span");
            builder.AddAttribute(26, "class", "badge bg-danger rounded-pill text-light position-absolute top-10px start-10px");
            builder.AddAttribute(27, "style", "color: white;");
            builder.AddAttribute(28, CssScope);
            builder.AddContent(29, Category);
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n                                ");
            builder.OpenElement(31, "img");
            builder.AddAttribute(32, "class", "img-fluid rounded w-100 hcf-of-cover hcf-op-center hcf-ih-150 hcf-ih-md-300");
            // The lazy loading attribute lets the browser defer fetching the teaser until it
            // approaches the viewport.
            builder.AddAttribute(33, "loading", "lazy");
            // TeaserPath is used as given, and a null value leaves the image without a source.
            builder.AddAttribute(34, "src", TeaserPath);
            builder.AddAttribute(35, "alt", Title);
            builder.AddAttribute(36, CssScope);
            builder.CloseElement();
            builder.CloseElement();
            // These two calls close the image wrapper and the image column. The text column then
            // opens as a sibling inside the same row.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n                    ");

            // text column
            builder.OpenElement(38, "div");
            // Also full width, so the text stacks below the image instead of beside it.
            builder.AddAttribute(39, "class", "col-12");
            builder.AddAttribute(40, CssScope);
            builder.OpenElement(41, "div");
            // An unstyled inner div that groups the text parts. It counts among the seven elements
            // closed at the end.
            builder.AddAttribute(42, CssScope);
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "newstitle mb-2");
            builder.AddAttribute(45, CssScope);
            builder.OpenElement(46, "a");
            builder.AddAttribute(47, "class", "link-dark text-decoration-none");
            builder.AddAttribute(48, "href", ArticleLink);
            builder.AddAttribute(49, "target", linkTarget);
            builder.AddAttribute(50, CssScope);
            // Title is added as text, so markup in it is encoded rather than rendered.
            builder.AddContent(51, Title);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(52, "\r\n                            ");

            builder.OpenElement(53, "p");
            builder.AddAttribute(54, "class", "text-secondary mb-1");
            builder.AddAttribute(55, CssScope);
            // When Subtitle is empty, this paragraph still renders with no content.
            builder.AddContent(56, Subtitle);
            builder.CloseElement();
            builder.AddMarkupContent(57, "\r\n                            ");

            builder.OpenElement(58, "p");
            builder.AddAttribute(59, "class", "mb-2");
            builder.AddAttribute(60, CssScope);
            builder.AddContent(61, IntroText);
            builder.CloseElement();
            builder.AddMarkupContent(62, "\r\n                            ");

            // share buttons
            builder.OpenElement(63, "p");
            builder.AddAttribute(64, CssScope);
            builder.OpenComponent<SocialShare>(65);
            // String parameter names are matched only at render time. A name that SocialShare
            // doesn't declare makes rendering throw.
            builder.AddAttribute(66, "currentUrl", ShareURL);
            builder.AddAttribute(67, "shareTitle", Title);
            builder.AddAttribute(68, "shareText", IntroText);
            builder.AddAttribute(69, "hashTags", Hashtags);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(70, "\r\n                            ");

            // read more
            builder.OpenElement(71, "p");
            builder.AddAttribute(72, "class", "mt-1");
            builder.AddAttribute(73, CssScope);
            builder.OpenElement(74, "a");
            builder.AddAttribute(75, "class", "btn btn-common");
            builder.AddAttribute(76, "href", ArticleLink);
            builder.AddAttribute(77, "title", Title);
            builder.AddAttribute(78, "target", linkTarget);
            builder.AddAttribute(79, CssScope);
            builder.AddContent(80, "Lees verder...");
            builder.CloseElement();
            builder.CloseElement();

            // Closes the inner div, the text column, the row, the col-12 column, the outer row,
            // the container and the section, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
