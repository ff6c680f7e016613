// Stand-in for the API server: newsletters, their preview, and their mailings. Mail can't be sent
// here, so a mailing is only recorded: the recipients go into the newsletter's TargetData and a
// line into its Log.
using System.Net;
using System.Text;
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;

namespace RennoLia.Server.Api
{
    public static class NieuwsbriefApi
    {
        public static void MapNieuwsbriefApi(this WebApplication app)
        {
            app.MapGet("api/Nieuwsbrief", (Store store) =>
            {
                lock (store.Lock) return store.Nieuwsbrieven.ToList();
            });

            app.MapGet("api/Nieuwsbrief/{id:int}", (int id, Store store) =>
            {
                lock (store.Lock)
                {
                    var nb = store.Nieuwsbrieven.FirstOrDefault(n => n.Id == id);
                    return nb == null ? Results.NotFound() : Results.Ok(nb);
                }
            });

            app.MapPost("api/Nieuwsbrief", (Nieuwsbrief nb, Store store) =>
            {
                lock (store.Lock)
                {
                    nb.Id = Store.NextId(store.Nieuwsbrieven, n => n.Id);
                    store.Nieuwsbrieven.Add(nb);
                }
                return Results.Ok(nb);
            });

            app.MapPut("api/Nieuwsbrief", (Nieuwsbrief nb, Store store) =>
                store.Replace(store.Nieuwsbrieven, n => n.Id == nb.Id, nb) ? Results.Ok(nb) : Results.NotFound());

            app.MapDelete("api/Nieuwsbrief/{id:int}", (int id, Store store) =>
            {
                lock (store.Lock)
                    return store.Nieuwsbrieven.RemoveAll(n => n.Id == id) == 0 ? Results.NotFound() : Results.Ok();
            });

            app.MapGet("api/Nieuwsbrief/preview/{id:int}", (int id, Store store) =>
            {
                lock (store.Lock)
                {
                    var nb = store.Nieuwsbrieven.FirstOrDefault(n => n.Id == id);
                    return nb == null ? Results.NotFound() : Results.Content(Preview(nb, store), "text/html; charset=utf-8");
                }
            });

            app.MapPost("api/Nieuwsbrief/SendTestMailing", (Nieuwsbrief test, Store store) =>
            {
                lock (store.Lock)
                {
                    var nb = store.Nieuwsbrieven.FirstOrDefault(n => n.Id == test.Id);
                    if (nb == null) return Results.NotFound();
                    AddLog(nb, "testmailing aan " + test.TargetData);
                }
                return Results.Ok();
            });

            // {hood} is a buurt or wijk name, or "all". Users keep only their wijk's name (in WijkId),
            // so a buurt stands for the users of the wijk it lies in.
            app.MapGet("api/Nieuwsbrief/getusersforhood/{id:int}/{hood}/{coordinators:bool}", (int id, string hood, bool coordinators, Store store) =>
            {
                lock (store.Lock)
                {
                    var wijk = store.Wijken.FirstOrDefault(w => w.wijkNaam == hood || (w.wijkBuurten ?? "").Split(',').Contains(hood))?.wijkNaam ?? hood;
                    return Recipients(store.Users.Where(u => hood == "all" || u.WijkId == wijk), coordinators);
                }
            });

            // {uids} is a comma-separated list of user ids.
            app.MapGet("api/Nieuwsbrief/getusers/{id:int}/{uids}/{coordinators:bool}", (int id, string uids, bool coordinators, Store store) =>
            {
                var ids = uids.Split(',');
                lock (store.Lock)
                    return Recipients(store.Users.Where(u => ids.Contains(u.Id)), coordinators);
            });

            app.MapPost("api/Nieuwsbrief/setmailingtarget", (List<MailRecipient> recipients, Store store) =>
            {
                lock (store.Lock) store.MailingTarget = recipients ?? new();
                return Results.Ok();
            });

            app.MapPost("api/Nieuwsbrief/SendMailing", (Nieuwsbrief sent, Store store) =>
            {
                lock (store.Lock)
                {
                    var nb = store.Nieuwsbrieven.FirstOrDefault(n => n.Id == sent.Id);
                    if (nb == null) return Results.NotFound();
                    var emails = store.MailingTarget
                        .Select(r => store.FindUserById(r.uid)?.NormalizedEmail?.ToLowerInvariant() ?? r.uid)
                        .Distinct()
                        .ToList();
                    nb.TargetData = (string.IsNullOrEmpty(nb.TargetData) ? "" : nb.TargetData + " | ") +
                        DateTime.Now.ToString("dd-MM-yyyy HH:mm") + " verzonden aan " + emails.Count + " gebruikers: " + string.Join(", ", emails);
                    AddLog(nb, "verzonden aan " + emails.Count + " gebruikers");
                    store.MailingTarget = new();
                }
                return Results.Ok();
            });
        }

        private static List<MailRecipient> Recipients(IEnumerable<ApplicationUser> users, bool coordinators) =>
            users.Where(u => !coordinators || u.IsCoordinator).Select(u => new MailRecipient { uid = u.Id }).ToList();

        private static void AddLog(Nieuwsbrief nb, string text) =>
            nb.Log = (string.IsNullOrEmpty(nb.Log) ? "" : nb.Log + "\n") + DateTime.Now.ToString("dd-MM-yyyy HH:mm") + " " + text;

        /// <summary>The mail as it would go out: subject, intro text and the chosen articles.</summary>
        private static string Preview(Nieuwsbrief nb, Store store)
        {
            var html = new StringBuilder();
            html.Append("<h1>").Append(WebUtility.HtmlEncode(nb.NewsSubject ?? "")).Append("</h1>");
            html.Append("<div>").Append(nb.NewsText).Append("</div>");
            foreach (var id in (nb.Articles ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var art = store.Articles.FirstOrDefault(a => a.Id.ToString() == id.Trim());
                if (art == null) continue;
                html.Append("<div class=\"nieuwsbrief-artikel\"><h2>").Append(WebUtility.HtmlEncode(art.Title ?? "")).Append("</h2>");
                if (!string.IsNullOrEmpty(art.TeaserImage))
                    html.Append("<img src=\"/images/teasers/").Append(WebUtility.HtmlEncode(art.TeaserImage)).Append("\" alt=\"\" style=\"max-width:100%\" />");
                html.Append("<p>").Append(WebUtility.HtmlEncode(art.Intro ?? "")).Append("</p>");
                html.Append("<a href=\"/berichten/uitgelicht/").Append(art.Id).Append("\">Lees verder...</a></div>");
            }
            return html.ToString();
        }
    }
}
