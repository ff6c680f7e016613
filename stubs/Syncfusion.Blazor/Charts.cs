// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Charts — SfChart and
// SfAccumulationChart are chart renderers; this plain stand-in shows each series' Name and its points
// (XName, YName) as a table. The axis, legend, tooltip and label settings only take their values.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Charts
{
    public enum ValueType { Double, Category }
    public enum LegendPosition { Auto, Left, Top }
    public enum ChartSeriesType { Line, Column }
    public enum LabelPosition { Auto, Top, Outer }
    public enum AccumulationLabelPosition { Inside, Outside }

    internal static class SeriesTable
    {
        public static void Build(RenderTreeBuilder builder, int sequence, string name, IEnumerable<object> data, string xName, string yName)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "e-series");
            builder.OpenElement(2, "caption");
            builder.AddContent(3, name);
            builder.CloseElement();
            builder.OpenElement(4, "thead");
            builder.OpenElement(5, "tr");
            builder.OpenElement(6, "th");
            builder.AddContent(7, xName);
            builder.CloseElement();
            builder.OpenElement(8, "th");
            builder.AddContent(9, yName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(10, "tbody");
            foreach (var point in data ?? Enumerable.Empty<object>())
            {
                builder.OpenElement(11, "tr");
                builder.OpenElement(12, "td");
                builder.AddContent(13, SfUtil.Text(SfUtil.GetValue(point, xName)));
                builder.CloseElement();
                builder.OpenElement(14, "td");
                builder.AddContent(15, SfUtil.Text(SfUtil.GetValue(point, yName)));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }

    /// <summary>A settings component that only takes values and renders its children.</summary>
    public abstract class ChartSettingsBase : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class SfChart : ComponentBase
    {
        [Parameter] public bool EnableSideBySidePlacement { get; set; }
        /// <summary>
        /// Height only becomes a CSS min-height on the wrapping div, whereas the library draws its
        /// chart at that height; EnableSideBySidePlacement and EnableAnimation are taken here and
        /// never read.
        /// </summary>
        [Parameter] public string Height { get; set; }
        [Parameter] public bool EnableAnimation { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-chart");
            builder.AddAttribute(2, "style", $"min-height:{Height}");
            SfUtil.Cascade(builder, 3, this, ChildContent);
            builder.CloseElement();
        }
    }

    public class ChartArea : ChartSettingsBase { }

    public class ChartAreaBorder : ComponentBase
    {
        [Parameter] public double Width { get; set; }
    }

    public class ChartPrimaryXAxis : ChartSettingsBase
    {
        [Parameter] public ValueType ValueType { get; set; }
    }

    public class ChartPrimaryYAxis : ChartSettingsBase
    {
        [Parameter] public double Minimum { get; set; }
        [Parameter] public double Maximum { get; set; }
        [Parameter] public double Interval { get; set; }
        [Parameter] public string LabelFormat { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public string Title { get; set; }
    }

    public class ChartAxisMajorGridLines : ComponentBase
    {
        [Parameter] public double Width { get; set; }
    }

    public class ChartAxisMajorTickLines : ComponentBase
    {
        [Parameter] public double Width { get; set; }
    }

    public class ChartAxisLineStyle : ComponentBase
    {
        [Parameter] public double Width { get; set; }
    }

    public class ChartAxisLabelStyle : ComponentBase
    {
        [Parameter] public string Size { get; set; }
    }

    public class ChartAxisTitleStyle : ComponentBase
    {
        [Parameter] public string Size { get; set; }
    }

    public class ChartTooltipSettings : ComponentBase
    {
        [Parameter] public bool Enable { get; set; }
        [Parameter] public bool EnableMarker { get; set; }
        [Parameter] public string Header { get; set; }
        [Parameter] public string Format { get; set; }
    }

    public class ChartLegendSettings : ComponentBase
    {
        [Parameter] public LegendPosition Position { get; set; }
    }

    public class ChartSeriesCollection : ChartSettingsBase { }

    public class ChartSeries : ComponentBase
    {
        [CascadingParameter] private SfChart Chart { get; set; }
        [Parameter] public IEnumerable<object> DataSource { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public string XName { get; set; }
        [Parameter] public string YName { get; set; }
        [Parameter] public string Fill { get; set; }
        [Parameter] public double Opacity { get; set; } = 1;
        /// <summary>
        /// Type, Fill and Opacity are taken but never read, so a line series and a column series
        /// render as the same table, whereas the library draws a line or columns in that fill and
        /// opacity.
        /// </summary>
        [Parameter] public ChartSeriesType Type { get; set; }
        [Parameter] public bool EnableTooltip { get; set; }
        [Parameter] public string TooltipMappingName { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Chart == null) return;
            builder.AddContent(0, ChildContent);
            SeriesTable.Build(builder, 1, Name, DataSource, XName, YName);
        }
    }

    public class ChartMarker : ChartSettingsBase { }

    public class ChartDataLabel : ChartSettingsBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public LabelPosition Position { get; set; }
        [Parameter] public string Name { get; set; }
    }

    public class ChartDataLabelFont : ComponentBase
    {
        [Parameter] public string Size { get; set; }
        [Parameter] public string FontWeight { get; set; }
    }

    public class ChartCornerRadius : ComponentBase
    {
        [Parameter] public double BottomLeft { get; set; }
        [Parameter] public double BottomRight { get; set; }
        [Parameter] public double TopLeft { get; set; }
        [Parameter] public double TopRight { get; set; }
    }

    public class SfAccumulationChart : ComponentBase
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-accumulationchart");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "e-chart-title");
            builder.AddContent(4, Title);
            builder.CloseElement();
            SfUtil.Cascade(builder, 5, this, ChildContent);
            builder.CloseElement();
        }
    }

    public class AccumulationChartSeriesCollection : ChartSettingsBase { }

    public class AccumulationChartSeries : ComponentBase
    {
        [CascadingParameter] private SfAccumulationChart Chart { get; set; }
        [Parameter] public IEnumerable<object> DataSource { get; set; }
        [Parameter] public string XName { get; set; }
        [Parameter] public string YName { get; set; }
        [Parameter] public string Name { get; set; }
        /// <summary>
        /// StartAngle and EndAngle are never read; the series renders as a table instead of the
        /// library's pie drawn between those angles.
        /// </summary>
        [Parameter] public double StartAngle { get; set; }
        [Parameter] public double EndAngle { get; set; }
        [Parameter] public string TooltipMappingName { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Chart == null) return;
            builder.AddContent(0, ChildContent);
            SeriesTable.Build(builder, 1, Name, DataSource, XName, YName);
        }
    }

    public class AccumulationDataLabelSettings : ComponentBase
    {
        [Parameter] public AccumulationLabelPosition Position { get; set; }
        [Parameter] public bool Visible { get; set; }
        [Parameter] public string Name { get; set; }
    }

    public class AccumulationChartLegendSettings : ComponentBase
    {
        [Parameter] public LegendPosition Position { get; set; }
        [Parameter] public bool Visible { get; set; }
    }
}
