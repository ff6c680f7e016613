// Stand-in for the API server: the public reads — police feeds and tweets, wijken and their data,
// the site's counters, published articles and the BOAs.
using System.Text.Json;

namespace RennoLia.Server.Api
{
    public static class PublicApi
    {
        public static void MapPublicApi(this WebApplication app)
        {
            app.MapGet("api/poldata/nieuws", (Store store) => { lock (store.Lock) return store.Nieuws.ToList(); });
            app.MapGet("api/poldata/nieuwsnationaal", (Store store) => { lock (store.Lock) return store.NieuwsNationaal.ToList(); });
            app.MapGet("api/poldata/gezocht", (Store store) => { lock (store.Lock) return store.Gezocht.ToList(); });
            app.MapGet("api/poldata/gezochtdossiers", (Store store) => { lock (store.Lock) return store.GezochtDossiers.ToList(); });
            app.MapGet("api/poldata/gezochtpersonen", (Store store) => { lock (store.Lock) return store.GezochtPersonen.ToList(); });
            app.MapGet("api/poldata/vermist", (Store store) => { lock (store.Lock) return store.Vermisten.ToList(); });
            app.MapGet("api/poldata/vermistekinderen", (Store store) => { lock (store.Lock) return store.VermisteKinderen.ToList(); });
            app.MapGet("api/poldata/vermistevolwassenen", (Store store) => { lock (store.Lock) return store.VermisteVolwassenen.ToList(); });
            app.MapGet("api/poldata/vermistongeidentificeerd", (Store store) => { lock (store.Lock) return store.Ongeidentificeerden.ToList(); });
            app.MapGet("api/poldata/amberalerts", (Store store) => { lock (store.Lock) return store.AmberAlerts.ToList(); });
            app.MapGet("api/poldata/wijkagenten", (Store store) => { lock (store.Lock) return store.Wijkagenten.ToList(); });
            app.MapGet("api/poldata/tweets", (string account, Store store) =>
            {
                lock (store.Lock)
                    return store.Tweets.TryGetValue(account ?? "", out var tweets) ? tweets.ToList() : new();
            });

            app.MapGet("wijk/WijkData", (Store store) =>
            {
                lock (store.Lock)
                    return store.Wijken.Select(w => new RennoLia.Shared.Wijken { wijkId = w.wijkId, wijkNaam = w.wijkNaam, wijkBuurten = w.wijkBuurten }).ToList();
            });
            app.MapGet("wijk/WijkData/{wijkId:int}", (int wijkId, Store store) =>
            {
                lock (store.Lock)
                {
                    var w = store.Wijken.FirstOrDefault(w => w.wijkId == wijkId);
                    return w == null ? Results.NotFound()
                        : Results.Ok(new RennoLia.Shared.Wijken { wijkId = w.wijkId, wijkNaam = w.wijkNaam, wijkBuurten = w.wijkBuurten });
                }
            });
            app.MapGet("api/wijkdata", (string wijk, Store store) =>
            {
                lock (store.Lock)
                {
                    var w = store.WijkNamed(wijk);
                    return w == null ? Results.NotFound() : Results.Ok(store.WijkDataOf(w));
                }
            });
            app.MapGet("api/AAData/counts", (Store store) =>
            {
                lock (store.Lock)
                    return new RennoLia.Shared.AAData
                    {
                        deelnemersCount = store.Users.Count,
                        wagroepenCount = store.AlertGroepen.Count,
                        wijkenCount = store.Wijken.Count,
                        fbgroepenCount = store.Wijken.Count(w => !string.IsNullOrEmpty(w.facebookUrl)),
                    };
            });

            app.MapGet("api/Article", (Store store) => { lock (store.Lock) return store.Articles.ToList(); });
            app.MapGet("api/Article/{id:int}", (int id, Store store) =>
            {
                lock (store.Lock)
                {
                    var art = store.Articles.FirstOrDefault(a => a.Id == id);
                    return art == null ? Results.NotFound() : Results.Ok(art);
                }
            });

            // The grid's WebApiAdaptor reads {Items, Count} with these exact names.
            app.MapGet("api/BoaBeheer", (Store store) =>
            {
                lock (store.Lock)
                    return Results.Json(new { Items = store.Boas.ToList(), store.Boas.Count }, new JsonSerializerOptions(JsonSerializerDefaults.Web) { PropertyNamingPolicy = null });
            });
        }
    }
}
