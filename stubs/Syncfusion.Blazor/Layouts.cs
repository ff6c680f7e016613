// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Layouts —
// SfDashboardLayout as a CSS grid of panels, each with a header and a content.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Layouts
{
    public class SfDashboardLayout : ComponentBase
    {
        [Parameter] public int Columns { get; set; } = 1;
        [Parameter] public double CellAspectRatio { get; set; } = 1;
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-dashboardlayout");
            builder.AddAttribute(2, "style", $"display:grid;grid-template-columns:repeat({Math.Max(1, Columns)},1fr);gap:10px");
            SfUtil.Cascade(builder, 3, this, ChildContent);
            builder.CloseElement();
        }
    }

    public class DashboardLayoutPanels : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class DashboardLayoutPanel : ComponentBase
    {
        [CascadingParameter] private SfDashboardLayout Parent { get; set; }
        [Parameter] public int Column { get; set; }
        [Parameter] public int Row { get; set; }
        [Parameter] public int SizeX { get; set; } = 1;
        [Parameter] public int SizeY { get; set; } = 1;
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string ratio = (Parent?.CellAspectRatio ?? 1).ToString(CultureInfo.InvariantCulture);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-panel");
            // Each panel's minimum height is a fixed 100px per row, divided by CellAspectRatio.
            // Syncfusion instead derives a cell's height from its width divided by that ratio, so
            // two columns of different widths still get the same height here.
            builder.AddAttribute(2, "style", $"grid-column:{Column + 1} / span {SizeX};grid-row:{Row + 1} / span {SizeY};min-height:calc({SizeY} * 100px / {ratio})");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "e-panel-header");
            builder.AddContent(5, HeaderTemplate);
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "e-panel-content");
            builder.AddContent(8, ContentTemplate);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
