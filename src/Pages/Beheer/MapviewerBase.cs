/*
 * Drives a map page by centering the map from query-string values or fixed fallbacks, loading
 * districts for a picker, and turning address-search suggestions from GeoService into a marker at
 * the chosen place. Picking a district while markers are on loads that district's marker locations
 * from the server. lat, lon, zf and Locations are the state the markup reads, and markersChecked
 * decides whether a district change reloads markers.
 */
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.AspNetCore.Components;
using RennoLia.Client.Services;
using RennoLia.Shared;
using System.Net.Http.Json;
using RennoLia.Shared.Services;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;

namespace RennoLia.Client.Pages.Beheer
{
    public class MapviewerBase : ComponentBase
    {
        public double lat;
        public double lon;
        public double zf;
        /// <summary>
        /// Stays null until a start location, a search pick or a district load fills it.
        /// </summary>
        public  List<MapMarker> Locations;
       
        public List<Wijken> wijkList = new List<Wijken>();
      
        public string selWijk;
        public bool markersChecked;
        public bool waNamesChecked;




        [Inject]

        private HttpClient Http { get; set; }
        [Inject]

        private NavigationManager NavManager { get; set; }
        [Inject]

        private GeoService GeoService { get; set; }
        [Inject]

        private ToastService ToastService { get; set; }

        public List<SearchData> SearchResults = new();
        /// <summary>
        /// The starting query asks only for the Name and Coordinates fields, with at most ten
        /// items.
        /// </summary>
        public Query DataQuery = new Query().Select(new List<string> { "Name", "Coordinates" }).Take(10);

        public SfAutoComplete<string, SearchData> searchBar;

        public async Task OnFilterSearchBar(FilteringEventArgs args)
        {
            // Turns off the component's built-in filtering, so the suggestions come from
            // GeoService instead.
            args.PreventDefaultAction = true;
            var data = await GeoService.GetFeatures(args.Text);
            // When GeoService returns null, the suggestion list is left as it was.
            if (data != null)
            {
                SearchResults.Clear();
                foreach (var result in data)
                {
                    var newresult = new SearchData();
                    newresult.Name = result.Properties.DisplayName;
                    newresult.Coordinates = result.Geometry.Coordinates;
                    SearchResults.Add(newresult);
                }
                args.PreventDefaultAction = true;
                var searchArea = "Assen";
                var predicate = new WhereFilter();
                // Joins two case-insensitive "contains" filters on Name, one for the typed text
                // and one for the search area, and the query caps the result at ten items.
                predicate = WhereFilter.And(new List<WhereFilter> {
                    new WhereFilter() {Condition="or",Field="Name",Operator="contains",value=args.Text,IgnoreCase=true},
                    new WhereFilter() {Condition="and",Field="Name",Operator="contains",value=searchArea,IgnoreCase=true}
            });

                DataQuery = new Query().Where(predicate).Take(10);
                await searchBar.FilterAsync(null, DataQuery);
            }
        }

        public void OnValueSelecthandler(SelectEventArgs<SearchData> args)
        {
            var coordinates = args.ItemData.Coordinates;
            // Coordinates hold longitude first and latitude second, hence index 1 for lat and
            // index 0 for lon.
            lat = coordinates[1];
            lon = coordinates[0];
            // Zooms in from the default of 12, and any district markers are replaced by one marker
            // at the picked place.
            zf = 17;
            Locations = new List<MapMarker>();
            Locations.Add(new MapMarker()
            {
                Latitude = lat,
                Longitude = lon
            });
            markersChecked = true;
            // Asks for a re-render so the map moves to the new center and marker.
            StateHasChanged();
           
        }
        public class SearchData
        {
            public string Name { get; set; }
            public List<double> Coordinates { get; set; }
        }
        protected async override Task OnInitializedAsync()
        { bool cusLocation = false;
            if (QueryHelpers.ParseQuery(NavManager.ToAbsoluteUri(NavManager.Uri).Query).TryGetValue("DefaultLat", out var Lat))
            {
                lat = Convert.ToDouble(Lat.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                // Only DefaultLat turns on the start marker; DefaultLon alone moves the center but
                // adds none.
                cusLocation = true;
            }
            else
            {
                lat = 52.9954;
            }
            if (QueryHelpers.ParseQuery(NavManager.ToAbsoluteUri(NavManager.Uri).Query).TryGetValue("DefaultLon", out var Lon))
            {
                lon = Convert.ToDouble(Lon.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            else{
                lon=6.562;
            }
            if (QueryHelpers.ParseQuery(NavManager.ToAbsoluteUri(NavManager.Uri).Query).TryGetValue("ZoomFactor", out var Zf))
            {
                // Read in invariant culture like the coordinates, so a fractional value such as
                // 12.5 means the same in every browser language.
                zf = Convert.ToDouble(Zf.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                zf = 12;

            }
            wijkList = await Http.GetFromJsonAsync<List<Wijken>>("wijk/WijkData");
            if(cusLocation)
            { Locations = new List<MapMarker>();
                Locations.Add(new MapMarker()
                {
                    Latitude = lat,
                    Longitude = lon
                });
                   markersChecked=true;
                }
        }
        /// <summary>
        /// async void: the caller does not wait for it, so a failed request is caught here and
        /// shown as an error toast.
        /// </summary>
        async void SetupMarkers()
        {
            try
            {
                Locations = await Http.GetFromJsonAsync<List<MapMarker>>("usr/getmadata?w=" + selWijk);
                // Since nothing awaits this method, the framework does not re-render after the
                // request completes, so the render is asked for here.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(new ToastOption { Title = "Locaties niet geladen", Content = ex.Message, IsError = true });
            }
        }
        public void onMarkerSelectChange(ChangeEventArgs args)
        {

        }

        public void wijkChangeHandler(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Wijken> args)
        {
            selWijk = args.ItemData.wijkId.ToString();
            // Markers reload only when they are already shown; otherwise only the selected id is
            // stored.
            if (markersChecked)
            {
                SetupMarkers();
            }
        }

    }
}
