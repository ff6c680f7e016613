/*
 * Lets a user pick a centre point on a map, look up the addresses within a chosen radius and hand
 * their identifiers to the parent as one comma-separated string. OnInitializedAsync first reads
 * the start position and zoom from the query string. BuildRenderTree then draws, from shared
 * fields, the radius box, an autocomplete search, a status message, the map and a continue button.
 * A double-click runs OnClickEvent, which queries GeoService and fills the markers, the message
 * and the identifier list. Picking a search result only moves the centre and looks nothing up.
 * Doorgaan publishes the trimmed list through the two-way bound TargetData and sets MeVisible to
 * false.
 */
using RennoLia.Shared;
using RennoLia.Shared.Nominatim.GeoJSON;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Maps;
using Syncfusion.Blazor.Notifications;
using System.Collections.ObjectModel;



namespace RennoLia.Client.Shared
{
    public class AAMapViewer2 : ComponentBase
    {
        /// <summary>
        /// Backing field for TargetData; OnClickEvent appends identifiers to it directly, so the
        /// per-address additions raise no change callback.
        /// </summary>
        private string _targetData;
        private bool _meVisible;

        /// <summary>
        /// Two-way bound value: the setter stores the value and raises TargetDataChanged only when
        /// the value really changes. The callback's task is not awaited, so the setter returns
        /// before the parent has handled it.
        /// </summary>
        [Parameter]
        public string TargetData
        {
            get { return _targetData; }
            set
            {
                if (_targetData == value)
                {
                    return;
                }
                _targetData = value;
                TargetDataChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<string> TargetDataChanged { get; set; }


        /// <summary>
        /// Two-way bound flag with the same pattern as TargetData: an unchanged value raises no
        /// callback.
        /// </summary>
        [Parameter]
        public bool MeVisible
        {
            get { return _meVisible; }
            set
            {
                if (_meVisible == value)
                {
                    return;
                }
                _meVisible = value;
                MeVisibleChanged.InvokeAsync(value);
            }
        }


        [Parameter]
        public EventCallback<bool> MeVisibleChanged { get; set; }


        [Inject]
        private GeoService GeoService { get; set; }


        [Inject]
        private NavigationManager NavManager { get; set; }

        [Inject]
        HttpClient Http { get; set; }

        /// <summary>
        /// Result of the last radius lookup; it stays null until the first double-click and is
        /// replaced on each one.
        /// </summary>
        public List<AddressDetails> addrData { get; set; }
        /// <summary>
        /// Radius in metres, sent to GeoService.GetAddressesForRadius and shown under the map; it
        /// starts at 100 and changes only through StraalChange.
        /// </summary>
        public int straal { get; set; } = 100;
        /// <summary>
        /// Status text and severity are read on every render; an empty text removes the message
        /// component entirely.
        /// </summary>
        public string helpertext = "Dubbelclick op de kaart om een centrale punt te kiezen";
        public MessageSeverity msgSev = MessageSeverity.Info;
        private string DoorgaanText = "Doorgaan";
        /// <summary>
        /// Map centre and zoom factor, set by OnInitializedAsync, then changed by a double-click
        /// (lat/lon) or a search selection (lat/lon and zf).
        /// </summary>
        public double lat;
        public double lon;
        public double zf;

        /// <summary>
        /// Assigned by the component reference capture during rendering, so it is only usable after
        /// the first render; OnFilterSearchBar calls FilterAsync on it.
        /// </summary>
        public SfAutoComplete<string, SearchData> searchBar;
        public List<SearchData> SearchResults = new List<SearchData> { };

        /// <summary>
        /// Initial query limiting the suggestion list to the Name and Coordinates fields and 10
        /// items; OnFilterSearchBar replaces it with a filtered one.
        /// </summary>
        public Query DataQuery = new Query().Select(new List<string>() { "Name", "Coordinates" }).Take(10);

        /// <summary>
        /// Hand-written render tree: the sequence numbers are fixed literals that rise through the
        /// method, as Blazor's diffing needs them to stay stable between renders, so new elements
        /// need new unused numbers rather than renumbering at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-center");

            // radius input
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col newsmenu-item");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "form-group");
            builder.AddMarkupContent(8, "<label for=\"Title\" class=\"control-label\">Straal (in meter)</label>");
            builder.OpenComponent<SfNumericTextBox<int?>>(9);
            // The box shows straal but writes back only through the ValueChange event below, which
            // calls StraalChange.
            builder.AddAttribute(10, "Value", straal);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(numericBuilder =>
            {
                numericBuilder.OpenComponent<NumericTextBoxEvents<int?>>(12);
                numericBuilder.AddAttribute(13, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int?>>(this, StraalChange));
                numericBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // search box
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col newsmenu-item");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "form-group");
            builder.AddMarkupContent(18, "<label for=\"Title\" class=\"control-label\">Zoeken</label>");
            builder.OpenComponent<SfAutoComplete<string, SearchData>>(19);
            builder.AddAttribute(20, "Placeholder", "Zoek voorbeeld: huisnummer, straatnaam, wijknaam");
            builder.AddAttribute(21, "AllowFiltering", true);
            builder.AddAttribute(22, "Autofill", true);
            builder.AddAttribute(23, "DataSource", SearchResults);
            builder.AddAttribute(24, "Query", DataQuery);
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(searchBuilder =>
            {
                searchBuilder.OpenComponent<AutoCompleteFieldSettings>(26);
                searchBuilder.AddAttribute(27, "Value", "Coordinates");
                searchBuilder.AddAttribute(28, "Text", "Name");
                searchBuilder.CloseComponent();
                searchBuilder.OpenComponent<AutoCompleteEvents<string, SearchData>>(29);
                searchBuilder.AddAttribute(30, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, OnFilterSearchBar));
                searchBuilder.AddAttribute(31, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<SearchData>>(this, OnValueSelecthandler));
                searchBuilder.CloseComponent();
            }));
            // Captures the rendered autocomplete instance into searchBar after it is created.
            builder.AddComponentReferenceCapture(32, reference => searchBar = (SfAutoComplete<string, SearchData>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // status message
            builder.OpenElement(33, "div");
            // The outer div is always emitted; only the SfMessage inside depends on helpertext
            // being non-empty.
            if (!string.IsNullOrEmpty(helpertext))
            {
                builder.OpenComponent<SfMessage>(34);
                builder.AddAttribute(35, "Severity", msgSev);
                builder.AddAttribute(36, "ChildContent", (RenderFragment)(messageBuilder =>
                {
                    messageBuilder.AddContent(37, helpertext);
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // map
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row justify-content-center");
            builder.OpenComponent<SfMaps>(40);
            builder.AddAttribute(41, "Background", "transparent");
            builder.AddAttribute(42, "Width", "100%");
            builder.AddAttribute(43, "Height", "500px");
            builder.AddAttribute(44, "ChildContent", (RenderFragment)(mapBuilder =>
            {
                mapBuilder.OpenComponent<MapsAreaSettings>(45);
                mapBuilder.AddAttribute(46, "Background", "transparent");
                mapBuilder.CloseComponent();

                mapBuilder.OpenComponent<MapsZoomSettings>(47);
                mapBuilder.AddAttribute(48, "EnablePanning", true);
                mapBuilder.AddAttribute(49, "PinchZooming", true);
                mapBuilder.AddAttribute(50, "Enable", true);
                // zf comes from the query string or a search selection; MaxZoom caps interactive
                // zooming at 18, and a selection sets 17, just below it.
                mapBuilder.AddAttribute(51, "ZoomFactor", zf);
                mapBuilder.AddAttribute(52, "MaxZoom", 18d);
                mapBuilder.AddAttribute(53, "ChildContent", (RenderFragment)(zoomBuilder =>
                {
                    zoomBuilder.OpenComponent<MapsZoomToolbarSettings>(54);
                    zoomBuilder.AddAttribute(55, "ChildContent", (RenderFragment)(toolbarBuilder =>
                    {
                        toolbarBuilder.OpenComponent<MapsZoomToolbarButton>(56);
                        toolbarBuilder.AddAttribute(57, "ToolbarItems", new List<ToolbarItem>() { ToolbarItem.Pan, ToolbarItem.Zoom, ToolbarItem.ZoomIn, ToolbarItem.Reset, ToolbarItem.ZoomOut });
                        toolbarBuilder.CloseComponent();
                    }));
                    zoomBuilder.CloseComponent();
                }));
                mapBuilder.CloseComponent();

                mapBuilder.OpenComponent<MapsEvents>(58);
                // Only a double-click picks a centre point; single clicks pan or zoom without
                // starting a lookup.
                mapBuilder.AddAttribute(59, "OnDoubleClick", EventCallback.Factory.Create<Syncfusion.Blazor.Maps.MouseEventArgs>(this, OnClickEvent));
                mapBuilder.CloseComponent();

                mapBuilder.OpenComponent<MapsLayers>(60);
                mapBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(layersBuilder =>
                {
                    layersBuilder.OpenComponent<MapsLayer<string>>(62);
                    layersBuilder.AddAttribute(63, "UrlTemplate", "https://tile.openstreetmap.org/level/tileX/tileY.png");
                    layersBuilder.AddAttribute(64, "ChildContent", (RenderFragment)(tileBuilder =>
                    {
                        tileBuilder.OpenComponent<MapsCenterPosition>(65);
                        // Both layers take the same lat/lon, so a change to either field recentres
                        // the tile layer and the shape layer on the next render.
                        tileBuilder.AddAttribute(66, "Latitude", lat);
                        tileBuilder.AddAttribute(67, "Longitude", lon);
                        tileBuilder.CloseComponent();
                    }));
                    layersBuilder.CloseComponent();

                    layersBuilder.OpenComponent<MapsLayer<string>>(68);
                    // The shape layer loads its geometry from a relative server path and matches
                    // shapes by their "name" property, which the tooltip also shows.
                    layersBuilder.AddAttribute(69, "ShapeData", new { dataOptions = "../../wa/getshapedata" });
                    layersBuilder.AddAttribute(70, "Type", Syncfusion.Blazor.Maps.Type.SubLayer);
                    layersBuilder.AddAttribute(71, "ShapeDataPath", "Name");
                    layersBuilder.AddAttribute(72, "ShapePropertyPath", new string[] { "name" });
                    layersBuilder.AddAttribute(73, "ChildContent", (RenderFragment)(shapeBuilder =>
                    {
                        shapeBuilder.OpenComponent<MapsMarkerSettings>(74);
                        shapeBuilder.AddAttribute(75, "ChildContent", (RenderFragment)(markerBuilder =>
                        {
                            markerBuilder.OpenComponent<MapsMarker<MapMarker>>(76);
                            markerBuilder.AddAttribute(77, "Visible", true);
                            // Markers come from Locations, which stays null until the first
                            // double-click or search selection; MarkerType and MarkerColor on each
                            // MapMarker pick the shape and colour.
                            markerBuilder.AddAttribute(78, "DataSource", Locations);
                            markerBuilder.AddAttribute(79, "Height", 25d);
                            markerBuilder.AddAttribute(80, "Width", 25d);
                            markerBuilder.AddAttribute(81, "AnimationDuration", 5d);
                            markerBuilder.AddAttribute(82, "ShapeValuePath", "MarkerType");
                            markerBuilder.AddAttribute(83, "ColorValuePath", "MarkerColor");
                            markerBuilder.CloseComponent();
                        }));
                        shapeBuilder.CloseComponent();

                        shapeBuilder.OpenComponent<MapsMarkerClusterSettings>(84);
                        // Clustering merges nearby markers into one blue circle with a white count
                        // label, so many addresses close together stay readable.
                        shapeBuilder.AddAttribute(85, "AllowClustering", true);
                        shapeBuilder.AddAttribute(86, "Shape", MarkerType.Circle);
                        shapeBuilder.AddAttribute(87, "Fill", "#008CFF");
                        shapeBuilder.AddAttribute(88, "Height", 25d);
                        shapeBuilder.AddAttribute(89, "Width", 25d);
                        shapeBuilder.AddAttribute(90, "ChildContent", (RenderFragment)(clusterBuilder =>
                        {
                            clusterBuilder.OpenComponent<MapsLayerMarkerClusterLabelStyle>(91);
                            clusterBuilder.AddAttribute(92, "Color", "white");
                            clusterBuilder.CloseComponent();
                        }));
                        shapeBuilder.CloseComponent();

                        shapeBuilder.OpenComponent<MapsShapeSettings>(93);
                        // Zero fill opacity with a red border draws only the outlines of the
                        // shapes over the tiles.
                        shapeBuilder.AddAttribute(94, "Opacity", 0d);
                        shapeBuilder.AddAttribute(95, "Autofill", true);
                        shapeBuilder.AddAttribute(96, "ChildContent", (RenderFragment)(borderBuilder =>
                        {
                            borderBuilder.OpenComponent<MapsShapeBorder>(97);
                            borderBuilder.AddAttribute(98, "Width", 1.5);
                            borderBuilder.AddAttribute(99, "Color", "red");
                            borderBuilder.CloseComponent();
                        }));
                        shapeBuilder.CloseComponent();

                        shapeBuilder.OpenComponent<MapsCenterPosition>(100);
                        shapeBuilder.AddAttribute(101, "Latitude", lat);
                        shapeBuilder.AddAttribute(102, "Longitude", lon);
                        shapeBuilder.CloseComponent();

                        shapeBuilder.OpenComponent<MapsLayerTooltipSettings>(103);
                        shapeBuilder.AddAttribute(104, "Visible", true);
                        shapeBuilder.AddAttribute(105, "ValuePath", "name");
                        shapeBuilder.AddAttribute(106, "ChildContent", (RenderFragment)(tooltipBuilder =>
                        {
                            tooltipBuilder.OpenComponent<MapsLayerTooltipTextStyle>(107);
                            tooltipBuilder.AddAttribute(108, "FontFamily", "Segoe UI");
                            tooltipBuilder.CloseComponent();
                        }));
                        shapeBuilder.CloseComponent();

                        shapeBuilder.OpenComponent<MapsNavigationLines>(109);
                        shapeBuilder.CloseComponent();
                    }));
                    layersBuilder.CloseComponent();
                }));
                mapBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            // Prints the current centre and radius below the map, so the values used by the next
            // lookup are visible.
            builder.AddContent(110, "lat: ");
            builder.AddContent(111, lat);
            builder.AddContent(112, ", lon: ");
            builder.AddContent(113, lon);
            builder.AddContent(114, ", straal: ");
            builder.AddContent(115, straal);
            builder.CloseElement();

            // continue button
            builder.OpenElement(116, "div");
            builder.AddAttribute(117, "class", "row justify-content-center pt-2");
            builder.OpenElement(118, "button");
            builder.AddAttribute(119, "class", "btn btn-border");
            // The button label is DoorgaanText, which OnClickEvent rewrites with the address count
            // after a successful lookup.
            builder.AddAttribute(120, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Doorgaan));
            builder.AddContent(121, DoorgaanText);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        protected void Doorgaan()
        {
            // The identifiers are collected with a trailing comma; for example "a1,b2," becomes
            // "a1,b2". With no addresses found this stays as it was before, null included.
            TargetData = _targetData?.TrimEnd(',');
            MeVisible = false;
            this.StateHasChanged();
        }

        /// <summary>
        /// Replaced, not cleared, on each double-click or selection, so old markers vanish with the
        /// new collection.
        /// </summary>
        public ObservableCollection<MapMarker> Locations { get; set; }

        public void StraalChange(ChangeEventArgs<int?> args)
        {
            // A cleared box gives null; the last radius entered stays in use.
            straal = args.Value ?? straal;
            this.StateHasChanged();
        }

        /// <summary>
        /// Reads the clicked coordinates, asks GeoService for the addresses within straal metres
        /// and rebuilds the markers, the status message, the button label and the identifier list.
        /// A failure shows the exception message as an error. Fields already changed before the
        /// failure, such as lat, lon and Locations, keep their new values.
        /// </summary>
        public async Task OnClickEvent(Syncfusion.Blazor.Maps.MouseEventArgs args)
        {
            try
            {
                lat = args.Latitude;
                lon = args.Longitude;
                // The clicked point becomes a red diamond marker; address markers are added after
                // it.
                Locations = new ObservableCollection<MapMarker>() { new MapMarker() { Latitude = lat, Longitude = lon, MarkerType = "Diamond", MarkerColor = "Red" } };
                msgSev = MessageSeverity.Normal;
                // Blazor re-renders an EventCallback handler's component when the first await
                // yields, so this interim text and the red marker show while the lookup runs.
                helpertext = "Adressen controleren...";
                addrData = await GeoService.GetAddressesForRadius(lat, lon, straal);
                // Going through the setter clears the previous selection and notifies the parent
                // once with an empty string, also when this lookup finds no one.
                TargetData = "";
                DoorgaanText = "Doorgaan";
                // A null result and an empty list are handled alike: the message turns to a
                // warning, and TargetData stays the empty string set above.
                if (addrData == null || addrData.Count == 0)
                {
                    msgSev = MessageSeverity.Warning;
                    helpertext = "Geen Assen-Alert! deelnemers binnen een straal van " + straal.ToString() + "m gevonden!";
                }
                else
                {
                    msgSev = MessageSeverity.Success;
                    helpertext = addrData.Count.ToString() + " Assen-Alert! deelnemers binnen een straal van " + straal.ToString() + "m gevonden!";
                    foreach (AddressDetails d in addrData)
                    {
                        Locations.Add(new MapMarker() { Latitude = d.lat, Longitude = d.lon, MarkerType = "Circle", MarkerColor = "Green" });
                        // Example: straal 100 and two addresses with uid a1 and b2 give green
                        // circles at each location, _targetData "a1,b2,", a message counting 2
                        // within 100m and a button reading "Doorgaan met 2 adressen".
                        _targetData += d.uid + ",";
                    }
                    DoorgaanText = "Doorgaan met " + addrData.Count.ToString() + " adressen";
                }

            }
            catch (Exception ex)
            {
                // The exception can also come from the address loop, in which case _targetData and
                // Locations hold only the addresses processed so far.
                msgSev = MessageSeverity.Error;
                helpertext = "Fout: " + ex.Message;
            }
            this.StateHasChanged();

        }

        /// <summary>
        /// Runs on every keystroke filter: it fetches features for the typed text from GeoService
        /// and turns each one into a SearchData with its display name and GeoJSON coordinates. It
        /// then refilters the autocomplete with a query of its own instead of the built-in filter.
        /// </summary>
        public async Task OnFilterSearchBar(FilteringEventArgs args)
        {
            // overrides the existing dataSource that is defined in the AutoComplete
            args.PreventDefaultAction = true;
            List<Feature> res = await GeoService.GetFeatures(args.Text);
            // On a null result the previous suggestions stay, and no refiltering happens.
            if (res != default)
            {

                SearchResults.Clear();
                foreach (Feature f in res)
                {
                    SearchData sd = new SearchData();
                    sd.Name = f.Properties.DisplayName;
                    sd.Coordinates = f.Geometry.Coordinates;
                    SearchResults.Add(sd);
                }
                args.PreventDefaultAction = true;
                String contains = "Assen";
                WhereFilter predicate = new WhereFilter();

                // WhereFilter.And makes both conditions apply: a suggestion must contain the typed
                // text and also the fixed word, both case-insensitive, and at most 10 are shown.
                predicate = WhereFilter.And(new List<WhereFilter> { 
                    new WhereFilter() { Condition = "or", Field = "Name", Operator = "contains", value = args.Text, IgnoreCase = true },
                    new WhereFilter() { Condition = "and", Field = "Name", Operator = "contains", value = contains, IgnoreCase = true  }
                });
                DataQuery = new Query().Where(predicate).Take(10);
                // Passing null as the data argument keeps the component's bound DataSource, which
                // is SearchResults, just refilled, and applies only the new query.
                await searchBar.FilterAsync(null, DataQuery);
            }
        }

        /// <summary>
        /// Moves the centre to the chosen search result, zooms to 17 and places one marker there.
        /// No address lookup runs, so TargetData is left as it was until the next double-click.
        /// </summary>
        public async void OnValueSelecthandler(SelectEventArgs<SearchData> args)
        {
            List<double> coordinates = args.ItemData.Coordinates;
            // GeoJSON stores positions as [longitude, latitude], so [6.562, 52.995] gives lat
            // 52.995 and lon 6.562.
            lat = coordinates[1];
            lon = coordinates[0];
            // The fixed zoom factor reaches the map through the MapsZoomSettings attribute on the
            // re-render below.
            zf = 17;
            Locations = new ObservableCollection<MapMarker>() { new MapMarker() { Latitude = lat, Longitude = lon} };
            this.StateHasChanged();
        }

        /// <summary>
        /// Reads DefaultLat, DefaultLon and ZoomFactor from the current URL's query string, with
        /// fixed fallbacks when a key is absent. It must run before the first render, since the
        /// map's centre and zoom are read from these fields.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // ToAbsoluteUri gives a full Uri, so its Query part can be parsed; each key is then
            // looked up in its own parse of that query.
            Uri myUri = NavManager.ToAbsoluteUri(NavManager.Uri);
            StringValues LatString;
            if (QueryHelpers.ParseQuery(myUri.Query).TryGetValue("DefaultLat", out LatString))
            {
                lat = Convert.ToDouble(LatString.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                lat = 52.99540; // default to Assen
            }
            StringValues LonString;
            if (QueryHelpers.ParseQuery(myUri.Query).TryGetValue("DefaultLon", out LonString))
            {
                lon = Convert.ToDouble(LonString.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                lon = 6.56200; // default tot Assen
            }
            StringValues ZoomFactorString;
            if (QueryHelpers.ParseQuery(myUri.Query).TryGetValue("ZoomFactor", out ZoomFactorString))
            {
                zf = Convert.ToDouble(ZoomFactorString.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                zf = 12; // default tot Assen
            }
        }


        /// <summary>
        /// One autocomplete suggestion: Name is shown as the text and Coordinates is the item
        /// value, in GeoJSON longitude-then-latitude order.
        /// </summary>
        public class SearchData
        {
            public string Name { get; set; }
            public List<double> Coordinates { get; set; }

        }

    }
}
