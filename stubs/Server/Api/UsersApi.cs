// Stand-in for the API server: the participant manager's routes (list, search, change, roles, notes,
// check request, add and delete users) on the store's users. Mail can't be sent here, so a check
// request is recorded as a note on the user.
using Microsoft.AspNetCore.Mvc;
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;

namespace RennoLia.Server.Api
{
    public static class UsersApi
    {
        public static void MapUsersApi(this WebApplication app)
        {
            app.MapGet("usr/getusers", (Store store) =>
            {
                lock (store.Lock) return store.Users.ToList();
            });

            app.MapGet("usr/searchusers", (string s, Store store) =>
            {
                bool Has(string field) => (field ?? "").Contains(s ?? "", StringComparison.OrdinalIgnoreCase);
                lock (store.Lock)
                    return store.Users.Where(u => Has(u.FirstName) || Has(u.LastName) || Has(u.NormalizedEmail)).ToList();
            });

            app.MapPut("usr/updateuser", (ApplicationUser user, Store store) =>
                store.Replace(store.Users, u => u.Id == user.Id, user) ? Results.Ok() : Results.NotFound());

            app.MapGet("usr/getnotes", (string uid, Store store) =>
            {
                lock (store.Lock)
                    return store.Notes.TryGetValue(uid, out var notes)
                        ? notes.Select(n => new UserNotes { note = n }).ToList()
                        : new List<UserNotes>();
            });

            app.MapGet("usr/getroles", (string uid, Store store) =>
            {
                var assigned = store.RolesOf(uid);
                lock (store.Lock)
                    return Store.KnownRoles.Concat(store.Roles.Values.SelectMany(r => r)).Distinct()
                        .Select(r => new uRole { RoleName = r, Assigned = assigned.Contains(r) }).ToList();
            });

            app.MapPut("usr/setroles", (string uid, List<uRole> roles, Store store) =>
            {
                lock (store.Lock)
                {
                    if (store.FindUserById(uid) == null) return Results.NotFound();
                    store.Roles[uid] = roles.Where(r => r.Assigned).Select(r => r.RoleName).ToList();
                }
                return Results.Ok();
            });

            app.MapDelete("usr/deleteuser", (string uid, bool coordinator, Store store) =>
            {
                lock (store.Lock)
                {
                    if (store.Users.RemoveAll(u => u.Id == uid) == 0) return Results.NotFound();
                    store.Roles.Remove(uid);
                    store.Notes.Remove(uid);
                }
                return Results.Ok();
            });

            app.MapPost("usr/controleverzoek", (string uid, [FromBody] string bericht, Store store) =>
            {
                lock (store.Lock)
                {
                    if (store.FindUserById(uid) == null) return Results.NotFound();
                    if (!store.Notes.TryGetValue(uid, out var notes)) store.Notes[uid] = notes = new List<string>();
                    notes.Add(DateTime.Now.ToString("dd-MM-yyyy HH:mm") + " gegevens controleverzoek verstuurd");
                }
                return Results.Ok();
            });

            app.MapPost("usr/adduser", (ApplicationUser user, Store store) =>
            {
                var email = (user.NormalizedEmail ?? "").Trim().ToUpperInvariant();
                if (!email.Contains('@')) return Results.Text("Vul een geldig e-mailadres in.", statusCode: 400);
                lock (store.Lock)
                {
                    if (store.FindUserByEmail(email) != null) return Results.Text("Er is al een gebruiker met dit e-mailadres.", statusCode: 400);
                    user.Id = Guid.NewGuid().ToString();
                    user.NormalizedEmail = email;
                    store.Users.Add(user);
                    store.Roles[user.Id] = new List<string> { "User" };
                }
                store.Locate();
                return Results.Ok();
            });
        }
    }
}
