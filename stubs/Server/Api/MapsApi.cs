// Stand-in for the API server: alert groups and address mappings, the alert groups' outlines as
// GeoJSON, participant markers per wijk, users within a radius, and an address search in the shape
// of Nominatim's GeoJSON answered from the addresses of the store's users.
using System.Globalization;
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;

namespace RennoLia.Server.Api
{
    public static class MapsApi
    {
        public static void MapMapsApi(this WebApplication app)
        {
            app.MapGet("wa/GroupMap", (Store store) =>
            {
                lock (store.Lock) return store.AlertGroepen.ToList();
            });

            app.MapPost("api/WA", (AlertGroepen ag, Store store) =>
            {
                lock (store.Lock)
                {
                    ag.GroepId = Store.NextId(store.AlertGroepen, g => g.GroepId);
                    store.AlertGroepen.Add(ag);
                }
                return Results.Ok(ag);
            });

            app.MapPut("api/WA", (AlertGroepen ag, Store store) =>
                store.Replace(store.AlertGroepen, g => g.GroepId == ag.GroepId, ag) ? Results.Ok() : Results.NotFound());

            // A group that address mappings still point to is kept, as a database would refuse it.
            app.MapDelete("api/WA/{id:int}", (int id, Store store) =>
            {
                lock (store.Lock)
                {
                    if (store.AddressMappings.Any(m => m.AlertGroepId == id)) return Results.Conflict();
                    return store.AlertGroepen.RemoveAll(g => g.GroepId == id) == 0 ? Results.NotFound() : Results.Ok();
                }
            });

            app.MapGet("address/GroupMap", (Store store) =>
            {
                lock (store.Lock) return store.AddressMappings.ToList();
            });

            app.MapPost("address/GroupMap", (AddressMappings am, Store store) =>
            {
                lock (store.Lock)
                {
                    am.MappingId = Store.NextId(store.AddressMappings, m => m.MappingId);
                    store.AddressMappings.Add(am);
                }
                store.Locate();
                return Results.Ok(am);
            });

            app.MapPut("address/GroupMap", (AddressMappings am, Store store) =>
            {
                if (!store.Replace(store.AddressMappings, m => m.MappingId == am.MappingId, am)) return Results.NotFound();
                store.Locate();
                return Results.Ok();
            });

            app.MapDelete("wa/WA/{id:int}", (int id, Store store) =>
            {
                lock (store.Lock)
                    return store.AddressMappings.RemoveAll(m => m.MappingId == id) == 0 ? Results.NotFound() : Results.Ok();
            });

            // PolygonData holds "lat,lon" points separated by spaces or line breaks.
            app.MapGet("wa/getshapedata", (Store store) =>
            {
                var features = new List<object>();
                lock (store.Lock)
                {
                    foreach (var ag in store.AlertGroepen)
                    {
                        var ring = (ag.PolygonData ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                            .Select(p => p.Split(','))
                            .Select(p => p.Length == 2 && double.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var la)
                                && double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lo) ? new[] { lo, la } : null)
                            .Where(p => p != null)
                            .ToList();
                        if (ring.Count < 3) continue;
                        if (!ring[0].SequenceEqual(ring[^1])) ring.Add(ring[0]);
                        features.Add(new
                        {
                            type = "Feature",
                            properties = new { name = ag.GroepNaam },
                            geometry = new { type = "Polygon", coordinates = new[] { ring } },
                        });
                    }
                }
                return new { type = "FeatureCollection", features };
            });

            app.MapGet("usr/getmadata", (string w, Store store) =>
            {
                lock (store.Lock)
                {
                    var wijk = store.Wijken.FirstOrDefault(x => x.wijkId.ToString() == w)?.wijkNaam;
                    return Located(store).Where(x => x.user.WijkId == wijk)
                        .Select(x => new MapMarker { Latitude = x.lat, Longitude = x.lon }).ToList();
                }
            });

            app.MapGet("nominatim/search", (string q, Store store) =>
            {
                lock (store.Lock)
                {
                    var features = Located(store)
                        .Select(x => new { name = $"{x.user.StreetName} {x.user.HouseNumber}, {x.user.PostCode} {x.user.City}", x.lat, x.lon })
                        .Where(a => a.name.Contains(q ?? "", StringComparison.OrdinalIgnoreCase))
                        .DistinctBy(a => a.name).Take(10)
                        .Select(a => new
                        {
                            type = "Feature",
                            properties = new { display_name = a.name },
                            geometry = new { type = "Point", coordinates = new[] { a.lon, a.lat } },
                        }).ToList();
                    return new { type = "FeatureCollection", features };
                }
            });

            app.MapGet("api/geo/addresses", (double lat, double lon, double radius, Store store) =>
            {
                lock (store.Lock)
                    return Located(store).Where(x => Distance(lat, lon, x.lat, x.lon) <= radius)
                        .Select(x => new AddressDetails { uid = x.user.Id, lat = x.lat, lon = x.lon }).ToList();
            });
        }

        /// <summary>The users whose coordinates are known, with those coordinates as numbers.</summary>
        private static IEnumerable<(ApplicationUser user, double lat, double lon)> Located(Store store) =>
            store.Users.Where(u => !string.IsNullOrEmpty(u.GeoLat) && !string.IsNullOrEmpty(u.GeoLon))
                .Select(u => (u, double.Parse(u.GeoLat, CultureInfo.InvariantCulture), double.Parse(u.GeoLon, CultureInfo.InvariantCulture)));

        /// <summary>Distance in metres between two points (haversine).</summary>
        private static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            double Rad(double d) => d * Math.PI / 180;
            var a = Math.Pow(Math.Sin(Rad(lat2 - lat1) / 2), 2)
                + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lon2 - lon1) / 2), 2);
            return 6371000 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
