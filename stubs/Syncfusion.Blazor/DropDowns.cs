// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.DropDowns —
// SfDropDownList, SfAutoComplete and SfMultiSelect as plain HTML lists over DataSource, with field
// settings (Value/Text), two-way Value, their events, item template, filtering with a Query,
// select-all and ClearAsync.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.DropDowns
{
    public class ChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public TItem ItemData { get; set; }
    }

    public class FilteringEventArgs
    {
        public string Text { get; set; }
        public bool PreventDefaultAction { get; set; }
    }

    public class SelectEventArgs<T>
    {
        public T ItemData { get; set; }
    }

    public class ClosedEventArgs
    {
    }

    public class SelectAllEventArgs<T>
    {
        public bool IsChecked { get; set; }
        public IEnumerable<T> ItemData { get; set; }
    }

    public class MultiSelectChangeEventArgs<T>
    {
        public T Value { get; set; }
    }

    /// <summary>The Value and Text field names of the three drop-downs' field settings.</summary>
    public abstract class FieldSettings : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public string Value { get; set; }
        [Parameter] public string Text { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, Value, Text);
        public void Dispose() => link.Dispose(this);
    }

    /// <summary>Shared by the three drop-downs: children, fields, item value and text.</summary>
    internal sealed class DropDownState
    {
        public readonly List<object> Children = new();
        public FieldSettings Fields => Children.OfType<FieldSettings>().LastOrDefault();
        public object ValueOf(object item) => Fields?.Value != null ? SfUtil.GetValue(item, Fields.Value) : item;
        public string TextOf(object item) => SfUtil.Text(Fields?.Text != null ? SfUtil.GetValue(item, Fields.Text) : ValueOf(item));
    }

    public class SfDropDownList<TValue, TItem> : ComponentBase, ISfParent
    {
        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly DropDownState state = new();
        private bool open;

        void ISfParent.Register(object child) => state.Children.Add(child);
        void ISfParent.Unregister(object child) => state.Children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        /// <summary>
        /// Raises ValueChanged and every ValueChange handler even when the chosen item already
        /// holds the current value, whereas the library raises ValueChange only when the value
        /// actually changes.
        /// </summary>
        private async Task Choose(TItem item, bool clear)
        {
            open = false;
            TValue value = clear ? default : SfUtil.ConvertTo<TValue>(state.ValueOf(item));
            Value = value;
            await ValueChanged.InvokeAsync(value);
            foreach (var events in state.Children.OfType<DropDownListEvents<TValue, TItem>>().ToList())
                await events.ValueChange.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = value, ItemData = clear ? default : item });
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            var items = (DataSource ?? Enumerable.Empty<TItem>()).ToList();
            var template = state.Children.OfType<DropDownListTemplates<TItem>>().LastOrDefault()?.ItemTemplate;
            string current = SfUtil.Text(Value);
            var selected = items.FirstOrDefault(i => Value != null && SfUtil.Text(state.ValueOf(i)) == current);
            bool hasSelection = Value != null && items.Any(i => SfUtil.Text(state.ValueOf(i)) == current);

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "e-ddl" + (Enabled ? "" : " e-disabled"));
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "class", "e-input");
            builder.AddAttribute(6, "disabled", !Enabled);
            // The list opens and closes only through this button or by choosing an item, whereas
            // the library's popup also closes when focus leaves the component.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, () => open = !open));
            builder.AddContent(8, hasSelection ? state.TextOf(selected) : Placeholder);
            builder.CloseElement();
            if (ShowClearButton && hasSelection && Enabled)
            {
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "e-clear-icon");
                builder.AddAttribute(11, "onclick", EventCallback.Factory.Create(this, () => Choose(default, true)));
                builder.AddContent(12, "×");
                builder.CloseElement();
            }
            if (open && Enabled)
            {
                builder.OpenElement(13, "ul");
                builder.AddAttribute(14, "class", "e-list-parent");
                foreach (var item in items)
                {
                    builder.OpenElement(15, "li");
                    builder.AddAttribute(16, "class", "e-list-item");
                    builder.AddAttribute(17, "onclick", EventCallback.Factory.Create(this, () => Choose(item, false)));
                    if (template != null) builder.AddContent(18, template, item);
                    else builder.AddContent(19, state.TextOf(item));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    public class DropDownListFieldSettings : FieldSettings { }

    public class DropDownListTemplates<TItem> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public RenderFragment<TItem> ItemTemplate { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, ItemTemplate != null);
        public void Dispose() => link.Dispose(this);
    }

    public class DropDownListEvents<TValue, TItem> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    public class SfAutoComplete<TValue, TItem> : ComponentBase, ISfParent
    {
        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        /// <summary>
        /// Autofill and AllowFiltering are taken and never read: typing always filters the
        /// suggestions, and with Autofill the first match is never completed into the input as the
        /// library does.
        /// </summary>
        [Parameter] public bool Autofill { get; set; }
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public Query Query { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly DropDownState state = new();
        private List<TItem> suggestions = new();
        private string text;

        void ISfParent.Register(object child) => state.Children.Add(child);
        void ISfParent.Unregister(object child) => state.Children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        private IEnumerable<AutoCompleteEvents<TValue, TItem>> Events => state.Children.OfType<AutoCompleteEvents<TValue, TItem>>().ToList();

        /// <summary>Shows the items of the data (DataSource when null) that the query keeps.</summary>
        public Task FilterAsync(IEnumerable<TItem> dataSource, Query query)
        {
            suggestions = (query ?? Query ?? new Query()).Apply(dataSource ?? DataSource).ToList();
            StateHasChanged();
            return Task.CompletedTask;
        }

        private async Task OnInput(ChangeEventArgs e)
        {
            text = e.Value?.ToString() ?? "";
            var args = new FilteringEventArgs { Text = text };
            foreach (var events in Events)
                await events.Filtering.InvokeAsync(args);
            if (!args.PreventDefaultAction)
            {
                suggestions = (Query ?? new Query()).Apply(DataSource)
                    .Where(i => text.Length > 0 && state.TextOf(i).Contains(text, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        private async Task Choose(TItem item)
        {
            text = state.TextOf(item);
            suggestions = new();
            Value = SfUtil.ConvertTo<TValue>(state.ValueOf(item));
            await ValueChanged.InvokeAsync(Value);
            foreach (var events in Events)
                await events.OnValueSelect.InvokeAsync(new SelectEventArgs<TItem> { ItemData = item });
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "e-autocomplete");
            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "class", "e-input");
            builder.AddAttribute(5, "placeholder", Placeholder);
            builder.AddAttribute(6, "value", text);
            builder.AddAttribute(7, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
            builder.CloseElement();
            if (suggestions.Count > 0)
            {
                builder.OpenElement(8, "ul");
                builder.AddAttribute(9, "class", "e-list-parent");
                foreach (var item in suggestions)
                {
                    builder.OpenElement(10, "li");
                    builder.AddAttribute(11, "class", "e-list-item");
                    builder.AddAttribute(12, "onclick", EventCallback.Factory.Create(this, () => Choose(item)));
                    builder.AddContent(13, state.TextOf(item));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    public class AutoCompleteFieldSettings : FieldSettings { }

    public class AutoCompleteEvents<TValue, TItem> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<FilteringEventArgs> Filtering { get; set; }
        [Parameter] public EventCallback<SelectEventArgs<TItem>> OnValueSelect { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    /// <summary>TValue is an array or list of the items' values (e.g. string[]).</summary>
    public class SfMultiSelect<TValue, TItem> : ComponentBase, ISfParent
    {
        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        /// <summary>
        /// Here every list item gets a checkbox and the select-all row shows whenever this is true,
        /// whereas the library shows checkboxes and select-all only in its CheckBox mode.
        /// </summary>
        [Parameter] public bool ShowSelectAllCheckBox { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly DropDownState state = new();
        private bool open;

        void ISfParent.Register(object child) => state.Children.Add(child);
        void ISfParent.Unregister(object child) => state.Children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        private IEnumerable<MultiSelectEvents<TValue, TItem>> Events => state.Children.OfType<MultiSelectEvents<TValue, TItem>>().ToList();
        private List<TItem> Items => (DataSource ?? Enumerable.Empty<TItem>()).ToList();
        private List<string> Selected => Value is System.Collections.IEnumerable e && Value is not string
            ? e.Cast<object>().Select(SfUtil.Text).ToList() : new List<string>();

        /// <summary>Empties the selection.</summary>
        public async Task ClearAsync()
        {
            await SetAsync(new List<object>());
            foreach (var events in Events)
                await events.Cleared.InvokeAsync(new MouseEventArgs());
        }

        private async Task SetAsync(List<object> values)
        {
            var type = typeof(TValue);
            var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments().FirstOrDefault() ?? typeof(object);
            var array = Array.CreateInstance(elementType, values.Count);
            for (int i = 0; i < values.Count; i++) array.SetValue(SfUtil.ConvertTo(values[i], elementType), i);
            object value = type.IsArray ? array : Activator.CreateInstance(type, array);
            Value = (TValue)value;
            await ValueChanged.InvokeAsync(Value);
            foreach (var events in Events)
                await events.ValueChange.InvokeAsync(new MultiSelectChangeEventArgs<TValue> { Value = Value });
            StateHasChanged();
        }

        private async Task Toggle(TItem item, bool on)
        {
            var selected = Selected;
            var values = Items.Where(i => ReferenceEquals(i, item) ? on : selected.Contains(SfUtil.Text(state.ValueOf(i))))
                .Select(i => state.ValueOf(i)).ToList();
            await SetAsync(values);
        }

        private async Task SelectAll(bool on)
        {
            await SetAsync(on ? Items.Select(i => state.ValueOf(i)).ToList() : new List<object>());
            foreach (var events in Events)
                await events.SelectedAll.InvokeAsync(new SelectAllEventArgs<TItem> { IsChecked = on, ItemData = Items });
        }

        /// <summary>
        /// Closed is raised only when this button closes the list; clicking elsewhere never closes
        /// it here, whereas the library's popup closes and raises Closed when focus leaves.
        /// </summary>
        private async Task OpenClose()
        {
            open = !open;
            if (!open)
                foreach (var events in Events)
                    await events.Closed.InvokeAsync(new ClosedEventArgs());
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            var items = Items;
            var selected = Selected;
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "e-multiselect");
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "class", "e-input");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, OpenClose));
            var texts = items.Where(i => selected.Contains(SfUtil.Text(state.ValueOf(i)))).Select(i => state.TextOf(i)).ToList();
            builder.AddContent(7, texts.Count > 0 ? string.Join(", ", texts) : Placeholder);
            builder.CloseElement();
            if (selected.Count > 0)
            {
                builder.OpenElement(8, "span");
                builder.AddAttribute(9, "class", "e-clear-icon");
                builder.AddAttribute(10, "onclick", EventCallback.Factory.Create(this, ClearAsync));
                builder.AddContent(11, "×");
                builder.CloseElement();
            }
            if (open)
            {
                builder.OpenElement(12, "ul");
                builder.AddAttribute(13, "class", "e-list-parent");
                if (ShowSelectAllCheckBox)
                {
                    bool all = items.Count > 0 && items.All(i => selected.Contains(SfUtil.Text(state.ValueOf(i))));
                    builder.OpenElement(14, "li");
                    builder.AddAttribute(15, "class", "e-selectall");
                    builder.OpenElement(16, "label");
                    builder.OpenElement(17, "input");
                    builder.AddAttribute(18, "type", "checkbox");
                    builder.AddAttribute(19, "checked", all);
                    builder.AddAttribute(20, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SelectAll(e.Value is true)));
                    builder.CloseElement();
                    builder.AddContent(21, " Select All");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                foreach (var item in items)
                {
                    bool on = selected.Contains(SfUtil.Text(state.ValueOf(item)));
                    builder.OpenElement(22, "li");
                    builder.AddAttribute(23, "class", "e-list-item");
                    builder.OpenElement(24, "label");
                    builder.OpenElement(25, "input");
                    builder.AddAttribute(26, "type", "checkbox");
                    builder.AddAttribute(27, "checked", on);
                    builder.AddAttribute(28, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => Toggle(item, e.Value is true)));
                    builder.CloseElement();
                    builder.AddContent(29, " " + state.TextOf(item));
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    public class MultiSelectFieldSettings : FieldSettings { }

    public class MultiSelectEvents<TValue, TItem> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<MultiSelectChangeEventArgs<TValue>> ValueChange { get; set; }
        [Parameter] public EventCallback<ClosedEventArgs> Closed { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> Cleared { get; set; }
        [Parameter] public EventCallback<SelectAllEventArgs<TItem>> SelectedAll { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }
}
