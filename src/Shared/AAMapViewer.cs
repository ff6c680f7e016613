/*
 * Shows an interactive map centred on a coordinate passed in as strings, with one marker at that
 * centre and district outlines drawn over map tiles. OnInitializedAsync parses the three string
 * parameters into lat, lon and zf, falls back to fixed defaults, and builds the marker list with a
 * single entry. It awaits nothing, so these values are set before the first render.
 * BuildRenderTree then nests the maps library's configuration components through chained
 * RenderFragments, each with its own builder and sequence numbers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Maps;

namespace RennoLia.Client.Shared
{
    public class AAMapViewer : ComponentBase
    {
        /// <summary>
        /// Parsed centre and zoom; all three stay zero until initialization runs.
        /// </summary>
        public double lat;
        public double lon;
        public double zf;

        /// <summary>
        /// Marker data item; the maps library reads Latitude and Longitude from each entry to place
        /// a pin.
        /// </summary>
        public class Marker
        {
            public double Latitude { get; set; }
            public double Longitude { get; set; }
        }
        public Marker? marker;

        /// <summary>
        /// Data source for the marker layer; after initialization it holds exactly the centre
        /// point.
        /// </summary>
        public List<Marker>? Location;

        [Parameter]
        public string? DefaultLat { get; set; }

        [Parameter]
        public string? DefaultLon { get; set; }

        [Parameter]
        public string? ZoomFactor { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole map is skipped unless both coordinates are strictly positive, so a
            // parameter of "0" or a negative value renders nothing at all.
            if (lat > 0 && lon > 0)
            {
                builder.OpenComponent<SfMaps>(0);
                builder.AddAttribute(1, "Background", "transparent");
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(maps =>
                {
                    maps.OpenComponent<MapsAreaSettings>(3);
                    maps.AddAttribute(4, "Background", "transparent");
                    maps.CloseComponent();

                    maps.OpenComponent<MapsZoomSettings>(5);
                    maps.AddAttribute(6, "EnablePanning", true);
                    maps.AddAttribute(7, "PinchZooming", true);
                    maps.AddAttribute(8, "Enable", true);
                    // The starting zoom comes from the parameter, e.g. "14", or is 12 by default;
                    // MaxZoom caps zooming in at 18.
                    maps.AddAttribute(9, "ZoomFactor", zf);
                    maps.AddAttribute(10, "MaxZoom", 18d);
                    maps.AddAttribute(11, "ChildContent", (RenderFragment)(zoom =>
                    {
                        zoom.OpenComponent<MapsZoomToolbarSettings>(12);
                        zoom.AddAttribute(13, "ChildContent", (RenderFragment)(toolbar =>
                        {
                            toolbar.OpenComponent<MapsZoomToolbarButton>(14);
                            toolbar.AddAttribute(15, "ToolbarItems", new List<ToolbarItem>() { ToolbarItem.Zoom, ToolbarItem.ZoomIn, ToolbarItem.ZoomOut, ToolbarItem.Pan, ToolbarItem.Reset });
                            toolbar.CloseComponent();
                        }));
                        zoom.CloseComponent();
                    }));
                    maps.CloseComponent();

                    maps.OpenComponent<MapsLayers>(16);
                    maps.AddAttribute(17, "ChildContent", (RenderFragment)(layers =>
                    {
                        layers.OpenComponent<MapsLayer<string>>(18);
                        // Tile source: the level, tileX and tileY segments are placeholders the
                        // library fills in for each tile.
                        layers.AddAttribute(19, "UrlTemplate", "https://tile.openstreetmap.org/level/tileX/tileY.png");
                        layers.AddAttribute(20, "ChildContent", (RenderFragment)(tileLayer =>
                        {
                            tileLayer.OpenComponent<MapsCenterPosition>(21);
                            tileLayer.AddAttribute(22, "Latitude", lat);
                            tileLayer.AddAttribute(23, "Longitude", lon);
                            tileLayer.CloseComponent();
                        }));
                        layers.CloseComponent();

                        layers.OpenComponent<MapsLayer<string>>(24);
                        // Shape data for the overlay is fetched from a relative path, so the
                        // address it reaches depends on the URL of the page it is resolved
                        // against.
                        layers.AddAttribute(25, "ShapeData", new { dataOptions = "../../wa/getshapedata" });
                        layers.AddAttribute(26, "Type", Syncfusion.Blazor.Maps.Type.SubLayer);
                        layers.AddAttribute(27, "ShapeDataPath", "Name");
                        // ShapeDataPath and ShapePropertyPath name the fields used to match data
                        // to shapes; the labels and tooltips below read the same "name" property.
                        layers.AddAttribute(28, "ShapePropertyPath", new string[] { "name" });
                        layers.AddAttribute(29, "ChildContent", (RenderFragment)(shapeLayer =>
                        {
                            shapeLayer.OpenComponent<MapsMarkerSettings>(30);
                            shapeLayer.AddAttribute(31, "ChildContent", (RenderFragment)(markers =>
                            {
                                markers.OpenComponent<MapsMarker<Marker>>(32);
                                markers.AddAttribute(33, "Visible", true);
                                // Binds the list holding only the centre, so one 25 by 25 marker
                                // is drawn at lat/lon.
                                markers.AddAttribute(34, "DataSource", Location);
                                markers.AddAttribute(35, "Height", 25d);
                                markers.AddAttribute(36, "Width", 25d);
                                markers.CloseComponent();
                            }));
                            shapeLayer.CloseComponent();

                            shapeLayer.OpenComponent<MapsDataLabelSettings>(37);
                            shapeLayer.AddAttribute(38, "Visible", true);
                            shapeLayer.AddAttribute(39, "LabelPath", "name");
                            shapeLayer.CloseComponent();

                            shapeLayer.OpenComponent<MapsShapeSettings>(40);
                            // Zero opacity with Autofill leaves the shape fills invisible, so only
                            // the 1-pixel red borders show over the tiles.
                            shapeLayer.AddAttribute(41, "Opacity", 0d);
                            shapeLayer.AddAttribute(42, "Autofill", true);
                            shapeLayer.AddAttribute(43, "ChildContent", (RenderFragment)(shape =>
                            {
                                shape.OpenComponent<MapsShapeBorder>(44);
                                shape.AddAttribute(45, "Width", 1d);
                                shape.AddAttribute(46, "Color", "red");
                                shape.CloseComponent();
                            }));
                            shapeLayer.CloseComponent();

                            // The sublayer gets the same centre as the tile layer.
                            shapeLayer.OpenComponent<MapsCenterPosition>(47);
                            shapeLayer.AddAttribute(48, "Latitude", lat);
                            shapeLayer.AddAttribute(49, "Longitude", lon);
                            shapeLayer.CloseComponent();

                            shapeLayer.OpenComponent<MapsLayerTooltipSettings>(50);
                            shapeLayer.AddAttribute(51, "Visible", true);
                            shapeLayer.AddAttribute(52, "ValuePath", "name");
                            shapeLayer.AddAttribute(53, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MapsLayerTooltipTextStyle>(54);
                                tooltip.AddAttribute(55, "FontFamily", "Segoe UI");
                                tooltip.CloseComponent();
                            }));
                            shapeLayer.CloseComponent();
                        }));
                        layers.CloseComponent();
                    }));
                    maps.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Each parameter is parsed with the invariant culture, so a dot is the decimal separator
        /// whatever the browser locale: "53.01" becomes 53.01. Text that is not a number throws a
        /// FormatException during initialization. A null or empty parameter falls back to the
        /// default centre coordinate or to zoom 12.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (!String.IsNullOrEmpty(DefaultLat))
            {
                lat = Convert.ToDouble(DefaultLat, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                lat = 52.9954;
            }

            if (!String.IsNullOrEmpty(DefaultLon))
            {
                lon = Convert.ToDouble(DefaultLon, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                lon = 6.562;
            }

            if (!String.IsNullOrEmpty(ZoomFactor))
            {
                zf = Convert.ToDouble(ZoomFactor, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                zf = 12;
            }

            // Built after the coordinates are final, so the marker sits on the resolved centre,
            // including when defaults are used.
            Location = new List<Marker>() {
                new Marker() { Latitude = lat, Longitude = lon }
            };
        }
    }
}
