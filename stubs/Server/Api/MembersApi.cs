// Stand-in for the API server: a member's own record, the WhatsApp re-add request, the counts of the
// admin's info board, and the wijk data and crime figures of a member's wijk.
using Microsoft.AspNetCore.Mvc;
using RennoLia.Shared;

namespace RennoLia.Server.Api
{
    public static class MembersApi
    {
        public static void MapMembersApi(this WebApplication app)
        {
            app.MapGet("usr/getuser", (string uid, Store store) =>
                store.FindUserById(uid) is { } user ? Results.Ok(user) : Results.NotFound());

            app.MapPost("api/users/wareaddrequest", ([FromBody] string uid, Store store) =>
            {
                lock (store.Lock)
                {
                    var user = store.Users.FirstOrDefault(u => u.Id == uid);
                    if (user == null) return false;
                    user.JoinedWA = false;
                    return true;
                }
            });

            app.MapGet("api/users/countwaiting", (Store store) =>
            {
                lock (store.Lock) return store.Users.Count(u => !u.JoinedWA);
            });

            app.MapGet("api/users/countaddressproblems", (Store store) =>
            {
                lock (store.Lock) return store.Users.Count(u => WijkOf(store, u.WijkId) == null);
            });

            app.MapGet("api/wijkdata/user", (string uid, Store store) =>
            {
                lock (store.Lock)
                {
                    var wijk = WijkOf(store, store.Users.FirstOrDefault(u => u.Id == uid)?.WijkId);
                    if (wijk == null) return Results.NotFound();
                    var area = wijk.wijkNaam.ToLower().Replace("assen-", "");
                    return Results.Ok(new WijkData
                    {
                        wijkNaam = wijk.wijkNaam,
                        wijkOmschrijving = wijk.wijkOmschrijving,
                        deelnemersCount = store.Users.Count(u => u.WijkId == wijk.wijkNaam),
                        facebookUrl = wijk.facebookUrl,
                        twitterUrl = wijk.twitterUrl,
                        wjkAgenten = store.Wijkagenten.Where(a => (a.werkgebied ?? "").ToLower().Contains(area)).ToList(),
                        wjkBoas = store.Boas.Where(b => (b.werkgebied ?? "").ToLower().Contains(area)).ToList(),
                    });
                }
            });

            app.MapGet("api/wijkcijfers", (string uid, Store store) =>
            {
                lock (store.Lock)
                {
                    var wijk = WijkOf(store, store.Users.FirstOrDefault(u => u.Id == uid)?.WijkId);
                    return store.WijkCijfers.Where(r => wijk != null && r.WijkId == wijk.wijkId)
                        .SelectMany(r => r.Rows(DateTime.Now)).ToList();
                }
            });
        }

        /// <summary>The wijk a user's WijkId (the wijk's name) names, or null.</summary>
        private static WijkRecord WijkOf(Store store, string wijkNaam) =>
            store.Wijken.FirstOrDefault(w => string.Equals(w.wijkNaam, wijkNaam, StringComparison.OrdinalIgnoreCase));
    }
}
