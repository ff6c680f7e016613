// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Buttons — SfCheckBox
// (@bind-Checked), SfRadioButton with ValueChange, and SfChip whose items report their Value on click.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Buttons
{
    public class ChangeArgs<T>
    {
        public T Value { get; set; }
    }

    /// <summary>
    /// Only the clicked chip's Value is filled in here, whereas Syncfusion's chip event arguments
    /// also carry the chip's Text and other details.
    /// </summary>
    public class ChipEventArgs
    {
        public string Value { get; set; }
    }

    public class SfCheckBox<TChecked> : ComponentBase
    {
        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> CheckedExpression { get; set; }
        [Parameter] public string Label { get; set; }
        /// <summary>Attributes no parameter takes (e.g. the caller's onchange) go on the root element.</summary>
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private async Task OnChange(ChangeEventArgs e)
        {
            Checked = SfUtil.ConvertTo<TChecked>(e.Value is bool b ? b : bool.TryParse(e.Value?.ToString(), out var p) && p);
            await CheckedChanged.InvokeAsync(Checked);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "label");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", "e-checkbox-wrapper");
            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "type", "checkbox");
            builder.AddAttribute(5, "checked", Checked is true);
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            builder.CloseElement();
            if (Label != null)
            {
                builder.OpenElement(7, "span");
                builder.AddAttribute(8, "class", "e-label");
                builder.AddContent(9, Label);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    public class SfRadioButton<TChecked> : ComponentBase
    {
        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public string Value { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public EventCallback<ChangeArgs<TChecked>> ValueChange { get; set; }

        private async Task OnChange()
        {
            var value = SfUtil.ConvertTo<TChecked>(Value);
            await ValueChange.InvokeAsync(new ChangeArgs<TChecked> { Value = value });
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", ("e-radio-wrapper " + CssClass).Trim());
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "type", "radio");
            builder.AddAttribute(4, "name", Name);
            builder.AddAttribute(5, "value", Value);
            builder.AddAttribute(6, "checked", Checked != null && SfUtil.Text(Checked) == Value);
            builder.AddAttribute(7, "onchange", EventCallback.Factory.Create(this, OnChange));
            builder.CloseElement();
            builder.OpenElement(8, "span");
            builder.AddContent(9, Label);
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// No chip selection is kept here, so a click only raises each ChipEvents.OnClick. Syncfusion's
    /// SfChip can also track which chips are selected through its Selection setting.
    /// </summary>
    public class SfChip : ComponentBase, ISfParent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() { }

        internal async Task ClickAsync(ChipItem item)
        {
            foreach (var events in children.OfType<ChipEvents>().ToList())
                await events.OnClick.InvokeAsync(new ChipEventArgs { Value = item.Value });
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-chip-list");
            SfUtil.Cascade(builder, 2, this, ChildContent);
            builder.CloseElement();
        }
    }

    public class ChipEvents : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfChip Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<ChipEventArgs> OnClick { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    public class ChipItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class ChipItem : ComponentBase
    {
        [CascadingParameter] private SfChip Parent { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string Value { get; set; }
        [Parameter] public string CssClass { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            // Chips here carry Bootstrap button classes beside e-chip, whereas Syncfusion styles
            // chips with its own theme classes.
            builder.AddAttribute(1, "class", ("e-chip btn btn-light btn-sm m-1 " + CssClass).Trim());
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create(this, () => Parent?.ClickAsync(this) ?? Task.CompletedTask));
            builder.AddContent(3, Text);
            builder.CloseElement();
        }
    }
}
