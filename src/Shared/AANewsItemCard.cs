/*
 * Renders one news card: a linked teaser image with a category badge, then the title, subtitle,
 * intro text, share buttons and a read-more button, all nested inside the image wrapper div. The
 * parent sets every parameter. ArticleLink feeds all three links, and Title also serves as image
 * alt text, read-more tooltip and share title. OnInitializedAsync converts OpenInNewWindow into
 * linkTarget once, and BuildRenderTree reads that field for every link target.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Shared
{
    public class AANewsItemCard : ComponentBase
    {
        /// <summary>
        /// Added as a bare attribute on each element this card emits, so style rules keyed to it
        /// apply only to this card's markup.
        /// </summary>
        private const string CssScope = "b-m9ks2mph5t";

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
        /// Defaults to true, so a parent that omits this parameter gets links that open in a new
        /// window or tab.
        /// </summary>
        [Parameter]
        public bool OpenInNewWindow { get; set; } = true;

        /// <summary>
        /// Stays "_self" unless OpenInNewWindow is true when the component first initializes. Later
        /// parameter sets don't recompute it, so changing OpenInNewWindow on a live card leaves the
        /// target as it was.
        /// </summary>
        private string linkTarget = "_self";

        protected override async Task OnInitializedAsync()
        {         
            // Example: OpenInNewWindow false keeps "_self"; true sets "_blank". Both anchors and
            // the read-more button use the result.
            if (OpenInNewWindow)
                linkTarget = "_blank";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Seven nested elements open from here down to the image wrapper. The seven
            // CloseElement calls at the end close them in reverse order, so any element added or
            // removed here must be matched there.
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
            builder.AddAttribute(13, "class", "row align-items-top gy-3 gy-md-0 gx-xl-5");
            builder.AddAttribute(14, CssScope);
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "col-xs-12 col-md-12");
            builder.AddAttribute(17, CssScope);
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "img-wrapper position-relative hcf-transform");
            builder.AddAttribute(20, CssScope);

            // image with category badge
            builder.OpenElement(21, "a");
            // The anchor wraps both the badge and the image, so clicking either one follows
            // ArticleLink.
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
            // The lazy loading attribute lets the browser defer fetching the teaser until it nears
            // the viewport.
            builder.AddAttribute(33, "loading", "lazy");
            // Full width with automatic height keeps the image's aspect ratio whatever the width
            // of the column.
            builder.AddAttribute(34, "style", "width:100%; height: auto;");
            builder.AddAttribute(35, "src", TeaserPath);
            builder.AddAttribute(36, "alt", Title);
            builder.AddAttribute(37, CssScope);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n                            ");

            // title
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "newstitle mb-2");
            builder.AddAttribute(41, CssScope);
            builder.OpenElement(42, "a");
            builder.AddAttribute(43, "class", "link-dark text-decoration-none");
            builder.AddAttribute(44, "href", ArticleLink);
            builder.AddAttribute(45, "target", linkTarget);
            builder.AddAttribute(46, CssScope);
            // Title is added as text, so any markup in it is HTML-encoded rather than interpreted.
            builder.AddContent(47, Title);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(48, "\r\n                            ");

            builder.OpenElement(49, "p");
            builder.AddAttribute(50, "class", "text-secondary mb-1");
            builder.AddAttribute(51, CssScope);
            // When Subtitle is null or empty, the paragraph still renders, with no text.
            builder.AddContent(52, Subtitle);
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n                            ");

            builder.OpenElement(54, "p");
            builder.AddAttribute(55, "class", "mb-2");
            builder.AddAttribute(56, CssScope);
            builder.AddContent(57, IntroText);
            builder.CloseElement();
            builder.AddMarkupContent(58, "\r\n                            ");

            // share buttons
            builder.OpenElement(59, "p");
            builder.AddAttribute(60, CssScope);
            builder.OpenComponent<SocialShare>(61);
            // These parameter names are plain strings checked only at render time. They must match
            // SocialShare's parameter names, or rendering throws.
            builder.AddAttribute(62, "currentUrl", ShareURL);
            builder.AddAttribute(63, "shareTitle", Title);
            builder.AddAttribute(64, "shareText", IntroText);
            builder.AddAttribute(65, "hashTags", Hashtags);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(66, "\r\n                            ");

            // read more
            builder.OpenElement(67, "p");
            builder.AddAttribute(68, "class", "mt-1");
            builder.AddAttribute(69, CssScope);
            builder.OpenElement(70, "a");
            builder.AddAttribute(71, "class", "btn btn-common");
            builder.AddAttribute(72, "href", ArticleLink);
            builder.AddAttribute(73, "title", Title);
            builder.AddAttribute(74, "target", linkTarget);
            builder.AddAttribute(75, CssScope);
            builder.AddContent(76, "Lees verder...");
            builder.CloseElement();
            builder.CloseElement();

            // Closes the image wrapper, both rows, both columns, the container and the section, in
            // that order.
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
