// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Maps — SfMaps is a map
// renderer; this plain stand-in shows the centre, the zoom and each layer's markers (latitude,
// longitude, shape, colour) as lists, fetches a layer's ShapeData URL (a GeoJSON FeatureCollection)
// and lists the shapes' names while its data labels are visible, and a double-click fires
// OnDoubleClick with the current centre.
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Maps
{
    public enum Type { Layer, SubLayer }
    public enum MarkerType { Circle }
    public enum ToolbarItem { Zoom, ZoomIn, ZoomOut, Pan, Reset }

    public class MouseEventArgs
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class SfMaps : ComponentBase, ISfParent
    {
        [Parameter] public string Background { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() { }

        /// <summary>
        /// Syncfusion reports the latitude and longitude of the point that was double-clicked. This
        /// stub sends the last MapsCenterPosition's values instead, or 0, 0 when there is none.
        /// </summary>
        private async Task OnDoubleClick()
        {
            var centre = children.OfType<MapsCenterPosition>().LastOrDefault();
            var args = new MouseEventArgs { Latitude = centre?.Latitude ?? 0, Longitude = centre?.Longitude ?? 0 };
            foreach (var events in children.OfType<MapsEvents>().ToList())
                await events.OnDoubleClick.InvokeAsync(args);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-maps");
            builder.AddAttribute(2, "style", $"width:{Width};min-height:{Height};background:{Background}");
            builder.AddAttribute(3, "ondblclick", EventCallback.Factory.Create(this, OnDoubleClick));
            SfUtil.Cascade(builder, 4, this, ChildContent);
            builder.CloseElement();
        }
    }

    public class MapsEvents : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfMaps Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<MouseEventArgs> OnDoubleClick { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    /// <summary>
    /// Renders nothing, and its Background is ignored. Only SfMaps' own Background reaches the
    /// page.
    /// </summary>
    public class MapsAreaSettings : ComponentBase
    {
        [Parameter] public string Background { get; set; }
    }

    public class MapsZoomSettings : ComponentBase
    {
        [Parameter] public bool Enable { get; set; }
        [Parameter] public bool EnablePanning { get; set; }
        [Parameter] public bool PinchZooming { get; set; }
        [Parameter] public double ZoomFactor { get; set; } = 1;
        [Parameter] public double MaxZoom { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Enable, EnablePanning, PinchZooming and MaxZoom are not acted on. The map cannot zoom or
        /// pan; ZoomFactor is only printed as text.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-maps-zoom");
            builder.AddContent(2, "Zoom: " + ZoomFactor.ToString(CultureInfo.InvariantCulture));
            builder.CloseElement();
            builder.AddContent(3, ChildContent);
        }
    }

    public class MapsZoomToolbarSettings : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class MapsZoomToolbarButton : ComponentBase
    {
        [Parameter] public List<ToolbarItem> ToolbarItems { get; set; }
    }

    public class MapsLayers : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class MapsLayer<TShape> : ComponentBase, ISfParent
    {
        [Inject] private HttpClient Http { get; set; }

        [Parameter] public string UrlTemplate { get; set; }
        /// <summary>A URL, or an object whose string property holds it (e.g. new { Url = "…" }).</summary>
        [Parameter] public object ShapeData { get; set; }
        [Parameter] public Type Type { get; set; }
        [Parameter] public string ShapeDataPath { get; set; }
        [Parameter] public string[] ShapePropertyPath { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private string loadedUrl;
        private List<string> shapeNames = new();
        private readonly List<object> children = new();
        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        private string ShapeUrl => ShapeData as string
            ?? ShapeData?.GetType().GetProperties().Where(p => p.PropertyType == typeof(string))
                .Select(p => (string)p.GetValue(ShapeData)).FirstOrDefault();

        protected override async Task OnParametersSetAsync()
        {
            string url = ShapeUrl;
            if (url == null || url == loadedUrl) return;
            loadedUrl = url;
            try
            {
                using var doc = await Http.GetFromJsonAsync<JsonDocument>(url);
                string property = ShapePropertyPath?.FirstOrDefault() ?? ShapeDataPath;
                shapeNames = doc.RootElement.GetProperty("features").EnumerateArray()
                    .Select(f => f.TryGetProperty("properties", out var props) ? Property(props, property) : null)
                    .Where(n => n != null).ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Maps stand-in: shape data {url}: {ex.Message}");
                shapeNames = new();
            }
        }

        private static string Property(JsonElement props, string name)
        {
            foreach (var p in props.EnumerateObject())
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    return p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.ToString();
            return null;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-maps-layer");
            if (shapeNames.Count > 0 && children.OfType<MapsDataLabelSettings>().Any(l => l.Visible))
            {
                builder.OpenElement(2, "ul");
                builder.AddAttribute(3, "class", "e-maps-shapes");
                foreach (var name in shapeNames)
                {
                    builder.OpenElement(4, "li");
                    builder.AddContent(5, name);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            SfUtil.Cascade(builder, 6, this, ChildContent);
            builder.CloseElement();
        }
    }

    public class MapsCenterPosition : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfMaps Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public double Latitude { get; set; }
        [Parameter] public double Longitude { get; set; }

        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-maps-centre");
            builder.AddContent(2, $"Centre: {Latitude.ToString(CultureInfo.InvariantCulture)}, {Longitude.ToString(CultureInfo.InvariantCulture)}");
            builder.CloseElement();
        }
    }

    public class MapsMarkerSettings : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class MapsMarker<TShape> : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public IEnumerable<TShape> DataSource { get; set; }
        [Parameter] public double Height { get; set; }
        [Parameter] public double Width { get; set; }
        [Parameter] public double AnimationDuration { get; set; }
        [Parameter] public string ShapeValuePath { get; set; }
        [Parameter] public string ColorValuePath { get; set; }

        /// <summary>
        /// Markers are listed as text instead of being drawn on the map. Height, Width and
        /// AnimationDuration are ignored, and the coordinates are always read from properties named
        /// Latitude and Longitude.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible || DataSource == null) return;
            builder.OpenElement(0, "ul");
            builder.AddAttribute(1, "class", "e-maps-markers");
            foreach (var marker in DataSource.ToList())
            {
                string lat = Convert.ToString(SfUtil.GetValue(marker, "Latitude"), CultureInfo.InvariantCulture);
                string lon = Convert.ToString(SfUtil.GetValue(marker, "Longitude"), CultureInfo.InvariantCulture);
                string shape = ShapeValuePath != null ? SfUtil.Text(SfUtil.GetValue(marker, ShapeValuePath)) : "";
                string colour = ColorValuePath != null ? SfUtil.Text(SfUtil.GetValue(marker, ColorValuePath)) : "";
                builder.OpenElement(2, "li");
                builder.AddAttribute(3, "class", "e-maps-marker");
                builder.AddContent(4, string.Join(" ", new[] { $"{lat}, {lon}", shape, colour }.Where(s => s.Length > 0)));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Renders nothing, not even its ChildContent. Markers are never grouped into clusters, as
    /// Syncfusion's clustering would do.
    /// </summary>
    public class MapsMarkerClusterSettings : ComponentBase
    {
        [Parameter] public bool AllowClustering { get; set; }
        [Parameter] public MarkerType Shape { get; set; }
        [Parameter] public string Fill { get; set; }
        [Parameter] public double Height { get; set; }
        [Parameter] public double Width { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
    }

    public class MapsLayerMarkerClusterLabelStyle : ComponentBase
    {
        [Parameter] public string Color { get; set; }
    }

    /// <summary>
    /// LabelPath is ignored. The listed names come from ShapePropertyPath's first entry, or else
    /// ShapeDataPath, and are not placed on the shapes the way Syncfusion's data labels are.
    /// </summary>
    public class MapsDataLabelSettings : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public bool Visible { get; set; }
        [Parameter] public string LabelPath { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, Visible);
        public void Dispose() => link.Dispose(this);
    }

    public class MapsShapeSettings : ComponentBase
    {
        [Parameter] public double Opacity { get; set; }
        [Parameter] public bool Autofill { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
    }

    public class MapsShapeBorder : ComponentBase
    {
        [Parameter] public double Width { get; set; }
        [Parameter] public string Color { get; set; }
    }

    /// <summary>
    /// Renders nothing, so no tooltips ever appear.
    /// </summary>
    public class MapsLayerTooltipSettings : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public string ValuePath { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
    }

    public class MapsLayerTooltipTextStyle : ComponentBase
    {
        [Parameter] public string FontFamily { get; set; }
    }

    /// <summary>
    /// An empty body: no navigation lines are drawn.
    /// </summary>
    public class MapsNavigationLines : ComponentBase
    {
    }
}
