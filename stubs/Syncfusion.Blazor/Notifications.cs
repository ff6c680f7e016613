// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Notifications —
// SfToast (ShowAsync shows the Title and Content templates for Timeout ms) and SfMessage.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Notifications
{
    public enum MessageSeverity { Normal, Success, Info, Warning, Error }

    public class SfToast : ComponentBase, ISfParent
    {
        [Parameter] public int Timeout { get; set; } = 5000;
        [Parameter] public bool ShowProgressBar { get; set; }
        [Parameter] public string Icon { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        private bool visible;
        private int shown;

        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        /// <summary>Shows the toast; it hides itself after Timeout milliseconds.</summary>
        public async Task ShowAsync()
        {
            // Only one toast is shown at a time here. A second ShowAsync call replaces the first
            // and restarts the Timeout, because the older delay sees that shown has moved on;
            // Syncfusion stacks each toast shown.
            int mine = ++shown;
            visible = true;
            await InvokeAsync(StateHasChanged);
            _ = HideLaterAsync(mine);
        }

        private async Task HideLaterAsync(int mine)
        {
            await Task.Delay(Timeout);
            if (mine != shown) return;
            visible = false;
            await InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            if (!visible) return;
            var templates = children.OfType<ToastTemplates>().LastOrDefault();
            var position = children.OfType<ToastPosition>().LastOrDefault();
            string x = (position?.X ?? "Left").ToLowerInvariant();
            string y = (position?.Y ?? "Top").ToLowerInvariant();
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "e-toast-container");
            builder.AddAttribute(3, "style", $"position:fixed;{(x == "center" ? "left:50%" : x + ":1em")};{y}:1em;z-index:1050");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", ("e-toast " + CssClass).Trim());
            builder.AddAttribute(6, "role", "alert");
            if (Icon != null)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "e-toast-icon " + Icon);
                builder.CloseElement();
            }
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "e-toast-title");
            builder.AddContent(11, templates?.Title);
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "e-toast-content");
            builder.AddContent(14, templates?.Content);
            builder.CloseElement();
            // The progress bar is an empty div that does not count down the remaining time.
            if (ShowProgressBar)
            {
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "e-toast-progress");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class ToastTemplates : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public RenderFragment Title { get; set; }
        [Parameter] public RenderFragment Content { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    public class ToastPosition : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public string X { get; set; }
        [Parameter] public string Y { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, X, Y);
        public void Dispose() => link.Dispose(this);
    }

    public class SfMessage : ComponentBase
    {
        [Parameter] public MessageSeverity Severity { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-message e-" + Severity.ToString().ToLowerInvariant());
            builder.AddAttribute(2, "role", "status");
            builder.AddContent(3, ChildContent);
            builder.CloseElement();
        }
    }
}
