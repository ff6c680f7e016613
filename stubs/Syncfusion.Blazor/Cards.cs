// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Cards — SfCard and its
// parts as plain divs.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Cards
{
    public enum CardOrientation { Vertical, Horizontal }
    public enum ImagePosition { Before, After }

    public class SfCard : ComponentBase
    {
        [Parameter] public string ID { get; set; }
        [Parameter] public CardOrientation Orientation { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            if (!string.IsNullOrEmpty(ID)) builder.AddAttribute(1, "id", ID);
            builder.AddAttribute(2, "class", Orientation == CardOrientation.Horizontal ? "e-card e-card-horizontal" : "e-card");
            builder.AddContent(3, ChildContent);
            builder.CloseElement();
        }
    }

    public class CardHeader : ComponentBase
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public string SubTitle { get; set; }
        [Parameter] public string ImageUrl { get; set; }
        [Parameter] public ImagePosition ImagePosition { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-card-header");
            if (!string.IsNullOrEmpty(ImageUrl) && ImagePosition == ImagePosition.Before) Image(builder, 2);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "e-card-header-caption");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "e-card-header-title");
            builder.AddContent(7, Title);
            builder.CloseElement();
            if (!string.IsNullOrEmpty(SubTitle))
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "e-card-sub-title");
                builder.AddContent(10, SubTitle);
                builder.CloseElement();
            }
            builder.CloseElement();
            if (!string.IsNullOrEmpty(ImageUrl) && ImagePosition == ImagePosition.After) Image(builder, 11);
            builder.CloseElement();
        }

        private void Image(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "img");
            builder.AddAttribute(1, "class", "e-card-header-image");
            builder.AddAttribute(2, "src", ImageUrl);
            builder.AddAttribute(3, "alt", "");
            builder.CloseElement();
            builder.CloseRegion();
        }
    }

    public class CardContent : ComponentBase
    {
        [Parameter] public bool EnableSeparator { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, EnableSeparator ? "hr" : "div");
            builder.AddAttribute(1, "class", EnableSeparator ? "e-card-separator" : "e-card-content");
            if (!EnableSeparator) builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }

    public class CardStacked : SfWrapper
    {
        public CardStacked() : base("e-card-stacked") { }
    }

    public class CardFooter : SfWrapper
    {
        public CardFooter() : base("e-card-actions") { }
    }

    public class CardFooterContent : SfWrapper
    {
        public CardFooterContent() : base("e-card-footer-content") { }
    }
}
