/*
 * Renders one news teaser card: optional images on the left, then the heading, area, timestamp,
 * intro text, share buttons and a link to the full item. All content comes from string parameters.
 * Each text is added with AddContent, so it is shown as text and not parsed as HTML.
 */
using System.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Shared
{
    public class AANewsItem : ComponentBase
    {
        [Parameter]
        public string? teaserImageURL { get; set; }

        [Parameter]
        public string? headingText { get; set; }

        [Parameter]
        public string? timestampText { get; set; }

        [Parameter]
        public string? introText { get; set; }

        [Parameter]
        public string? areaText { get; set; }

        [Parameter]
        public string? detailsURL { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "team-item wow fadeInRight");
            builder.AddAttribute(2, "data-wow-delay", "0.2s");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "style", "float: left; margin-right: 30px;");
            // A null or empty image value leaves the floated wrapper empty, but the wrapper is
            // still rendered.
            if (!String.IsNullOrEmpty(teaserImageURL))
            {
                // A value with commas is treated as a list. "a.jpg,b.jpg," splits into "a.jpg",
                // "b.jpg" and "", and the empty entry is skipped, giving two images with size
                // limits and the heading as alt text.
                if (teaserImageURL.Contains(","))
                {
                    foreach (var imgurl in teaserImageURL.Split(','))
                    {
                        if (!String.IsNullOrEmpty(imgurl))
                        {
                            // Sequence numbers repeat on every loop pass, which the renderer
                            // accepts; without keys, images are matched by position when the list
                            // changes.
                            builder.OpenElement(5, "img");
                            builder.AddAttribute(6, "class", "rounded p-2 float-md-left");
                            builder.AddAttribute(7, "style", "min-width: 180px; max-width: 200px; max-height: 250px;");
                            builder.AddAttribute(8, "src", imgurl);
                            builder.AddAttribute(9, "alt", headingText);
                            builder.CloseElement();
                        }
                    }
                }
                else
                {
                    // The single-image path sets no size limits and does not use the heading as
                    // alt text.
                    builder.OpenElement(10, "img");
                    builder.AddAttribute(11, "class", "rounded p-2 float-md-left");
                    builder.AddAttribute(12, "src", teaserImageURL);
                    builder.AddAttribute(13, "alt");
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "content p-2");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "newstitle");
            builder.AddContent(18, headingText);
            builder.CloseElement();
            builder.OpenElement(19, "p");
            builder.OpenElement(20, "strong");
            builder.AddContent(21, areaText);
            builder.CloseElement();
            builder.AddContent(22, " - ");
            builder.AddContent(23, timestampText);
            builder.CloseElement();
            builder.OpenElement(24, "p");
            builder.AddContent(25, introText);
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "col-sm text-left p2");
            builder.AddAttribute(30, "style", "padding-top: 10px;");
            builder.OpenComponent<SocialShare>(31);
            // Sharing always points at the fixed news overview address, not at detailsURL, with
            // the heading and intro as the share title and text.
            builder.AddAttribute(32, "currentUrl", "https://buurt-alert.example/berichten/nieuws");
            builder.AddAttribute(33, "shareTitle", headingText);
            builder.AddAttribute(34, "shareText", introText);
            builder.AddAttribute(35, "hashTags", "LanneVik,Buurtveiligheid");
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col-sm text-right pt-2");
            builder.OpenElement(38, "a");
            builder.AddAttribute(39, "href", detailsURL);
            builder.AddAttribute(40, "title", headingText);
            builder.AddAttribute(41, "class", "btn btn-common");
            builder.AddContent(42, "Lees verder...");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// URL-encodes with HttpUtility, so "a b&amp;c" becomes "a+b%26c"; spaces turn into plus
        /// signs rather than %20.
        /// </summary>
        protected string EncodeStuff(string input)
        {
            return HttpUtility.UrlEncode(input);
        }
    }
}
