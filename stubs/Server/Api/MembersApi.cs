// Stand-in for the API server: a member's own record, the WhatsApp re-add request, the counts of the
// admin's info board, and the wijk data and crime figures of a member's wijk.
using Microsoft.AspNetCore.Mvc;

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
                    var user = store.FindUserById(uid);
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
                lock (store.Lock) return store.Users.Count(u => string.IsNullOrEmpty(u.GeoLat));
            });

            app.MapGet("api/wijkdata/user", (string uid, Store store) =>
            {
                lock (store.Lock)
                {
                    var wijk = store.WijkNamed(store.FindUserById(uid)?.WijkId);
                    return wijk == null ? Results.NotFound() : Results.Ok(store.WijkDataOf(wijk));
                }
            });

            app.MapGet("api/wijkcijfers", (string uid, Store store) =>
            {
                lock (store.Lock)
                {
                    var wijk = store.WijkNamed(store.FindUserById(uid)?.WijkId);
                    return store.WijkCijfers.Where(r => wijk != null && r.WijkId == wijk.wijkId)
                        .SelectMany(r => r.Rows(DateTime.Now)).ToList();
                }
            });
        }
    }
}
