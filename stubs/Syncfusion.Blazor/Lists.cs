// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Lists — SfListView as
// a plain list: item template or Text field, check boxes for the IsChecked field, Clicked with the
// item, sorted on the Text field.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Lists
{
    /// <summary>
    /// Sorting only goes one way in this stub: ascending on the Text value. Syncfusion's SortOrder
    /// also has Descending.
    /// </summary>
    public enum SortOrder { None, Ascending }

    public class ClickEventArgs<T>
    {
        public T ItemData { get; set; }
    }

    public class SfListView<TValue> : ComponentBase, ISfParent
    {
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowCheckBox { get; set; }
        [Parameter] public SortOrder SortOrder { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        private ListViewFieldSettings<TValue> Fields => children.OfType<ListViewFieldSettings<TValue>>().LastOrDefault();

        private string TextOf(TValue item) => SfUtil.Text(Fields?.Text != null ? SfUtil.GetValue(item, Fields.Text) : item);

        private async Task Click(TValue item)
        {
            foreach (var events in children.OfType<ListViewEvents<TValue>>().ToList())
                await events.Clicked.InvokeAsync(new ClickEventArgs<TValue> { ItemData = item });
        }

        private void Check(TValue item, bool on)
        {
            if (Fields?.IsChecked != null) SfUtil.SetValue(item, Fields.IsChecked, on);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            IEnumerable<TValue> items = DataSource ?? Enumerable.Empty<TValue>();
            if (SortOrder == SortOrder.Ascending) items = items.OrderBy(TextOf, StringComparer.CurrentCulture);
            var template = children.OfType<ListViewTemplates<TValue>>().LastOrDefault()?.Template;

            builder.OpenElement(1, "div");
            if (ID != null) builder.AddAttribute(2, "id", ID);
            builder.AddAttribute(3, "class", ("e-listview " + CssClass).Trim());
            builder.OpenElement(4, "ul");
            builder.AddAttribute(5, "class", "e-list-parent");
            foreach (var item in items)
            {
                builder.OpenElement(6, "li");
                builder.AddAttribute(7, "class", "e-list-item");
                builder.AddAttribute(8, "onclick", EventCallback.Factory.Create(this, () => Click(item)));
                if (ShowCheckBox)
                {
                    builder.OpenElement(9, "input");
                    builder.AddAttribute(10, "type", "checkbox");
                    builder.AddAttribute(11, "checked", Fields?.IsChecked != null && SfUtil.GetValue(item, Fields.IsChecked) is true);
                    builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => Check(item, e.Value is true)));
                    builder.CloseElement();
                }
                if (template != null) builder.AddContent(13, template, item);
                else
                {
                    builder.OpenElement(14, "span");
                    builder.AddAttribute(15, "class", "e-list-text");
                    builder.AddContent(16, TextOf(item));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class ListViewFieldSettings<TValue> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public string Id { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string IsChecked { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, Id, Text, IsChecked);
        public void Dispose() => link.Dispose(this);
    }

    public class ListViewTemplates<TValue> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public RenderFragment<TValue> Template { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, Template != null);
        public void Dispose() => link.Dispose(this);
    }

    public class ListViewEvents<TValue> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<ClickEventArgs<TValue>> Clicked { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }
}
