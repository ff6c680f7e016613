// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Popups — SfDialog,
// shown while Visible; its header's close icon sets Visible false through VisibleChanged.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Popups
{
    public class SfDialog : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string Target { get; set; }
        [Parameter] public bool IsModal { get; set; }
        [Parameter] public bool ShowCloseIcon { get; set; }
        /// <summary>
        /// Target and AllowDragging are stored but never read in this stub. In Syncfusion the
        /// dialog is placed within the Target element and can be dragged by its header.
        /// </summary>
        [Parameter] public bool AllowDragging { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>Attributes no parameter takes (data-class, onclose) go on the root element.</summary>
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        internal async Task CloseAsync()
        {
            Visible = false;
            await VisibleChanged.InvokeAsync(false);
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible) return;
            if (IsModal)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "e-dlg-overlay");
                builder.CloseElement();
            }
            builder.OpenElement(2, "div");
            builder.AddMultipleAttributes(3, AdditionalAttributes);
            builder.AddAttribute(4, "class", "e-dialog" + (IsModal ? " e-dlg-modal" : ""));
            builder.AddAttribute(5, "role", "dialog");
            if (Width != null) builder.AddAttribute(6, "style", $"width:{(Width.All(char.IsDigit) ? Width + "px" : Width)}");
            SfUtil.Cascade(builder, 7, this, ChildContent);
            builder.CloseElement();
        }
    }

    public class DialogTemplates : ComponentBase
    {
        [CascadingParameter] private SfDialog Parent { get; set; }
        [Parameter] public RenderFragment Header { get; set; }
        [Parameter] public RenderFragment Content { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-dlg-header-content");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "e-dlg-header");
            builder.AddContent(4, Header);
            builder.CloseElement();
            // Here the close icon is drawn only inside DialogTemplates. Syncfusion's SfDialog
            // draws it in its own header.
            if (Parent?.ShowCloseIcon == true)
            {
                builder.OpenElement(5, "button");
                builder.AddAttribute(6, "type", "button");
                builder.AddAttribute(7, "class", "e-dlg-closeicon-btn");
                builder.AddAttribute(8, "aria-label", "Close");
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create(this, () => Parent.CloseAsync()));
                builder.AddContent(10, "×");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "e-dlg-content");
            builder.AddContent(13, Content);
            builder.CloseElement();
        }
    }

    public class DialogButtons : SfWrapper
    {
        public DialogButtons() : base("e-footer-content") { }
    }

    public class DialogButton : ComponentBase
    {
        [Parameter] public string Content { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", IsPrimary ? "e-btn e-primary" : "e-btn");
            builder.AddAttribute(3, "onclick", OnClick);
            builder.AddContent(4, Content);
            builder.CloseElement();
        }
    }
}
