// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Navigations — SfTab
// (headers switch the tab, SelectedItem picks the first) and SfCarousel (one item at a time, with
// previous/next buttons).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Navigations
{
    public enum CarouselAnimationEffect { Slide, Fade }

    public class SfTab : ComponentBase, ISfParent
    {
        [Parameter] public int SelectedItem { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<TabItem> items = new();
        private int selected;
        private int? lastSelectedItem;

        void ISfParent.Register(object child) { if (child is TabItem t) items.Add(t); }
        void ISfParent.Unregister(object child) { if (child is TabItem t) items.Remove(t); }
        void ISfParent.ChildChanged() => StateHasChanged();

        /// <summary>
        /// Syncfusion's tab supports two-way binding of SelectedItem. Here a header click only
        /// changes the local index and never notifies the owner. A new SelectedItem overrides that
        /// index only when it differs from the value last passed in, so passing the same value
        /// again keeps the clicked tab.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (lastSelectedItem != SelectedItem) selected = SelectedItem;
            lastSelectedItem = SelectedItem;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-tab");
            SfUtil.Cascade<ISfParent>(builder, 2, this, ChildContent);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "e-tab-header");
            builder.AddAttribute(5, "role", "tablist");
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                builder.OpenElement(6, "button");
                builder.AddAttribute(7, "type", "button");
                builder.AddAttribute(8, "role", "tab");
                builder.AddAttribute(9, "class", index == selected ? "e-toolbar-item e-active" : "e-toolbar-item");
                builder.AddAttribute(10, "onclick", EventCallback.Factory.Create(this, () => selected = index));
                builder.AddContent(11, items[index].HeaderTemplate);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "e-content");
            if (selected >= 0 && selected < items.Count) builder.AddContent(14, items[selected].ContentTemplate);
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class TabItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class TabItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    public class SfCarousel : ComponentBase, ISfParent
    {
        [Parameter] public string CssClass { get; set; }
        [Parameter] public CarouselAnimationEffect AnimationEffect { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<CarouselItem> items = new();
        private int current;

        void ISfParent.Register(object child) { if (child is CarouselItem c) items.Add(c); }
        void ISfParent.Unregister(object child) { if (child is CarouselItem c) items.Remove(c); }
        void ISfParent.ChildChanged() => StateHasChanged();

        internal bool IsCurrent(CarouselItem item) => items.IndexOf(item) == current;

        /// <summary>
        /// AnimationEffect is ignored: the shown item changes at once, with no slide or fade. It
        /// also changes only through the previous and next buttons.
        /// </summary>
        private void Move(int step)
        {
            if (items.Count == 0) return;
            current = (current + step + items.Count) % items.Count;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", ("e-carousel " + CssClass).Trim());
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "e-carousel-items");
            SfUtil.Cascade<ISfParent>(builder, 4, this, ChildContent);
            builder.CloseElement();
            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "type", "button");
            builder.AddAttribute(7, "class", "e-previous");
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create(this, () => Move(-1)));
            builder.AddContent(9, "‹");
            builder.CloseElement();
            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "type", "button");
            builder.AddAttribute(12, "class", "e-next");
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create(this, () => Move(1)));
            builder.AddContent(14, "›");
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class CarouselItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Parent is SfCarousel carousel && !carousel.IsCurrent(this)) return;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-carousel-item e-active");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
