// Stand-in for the API server: the beheer routes (articles and their images, BOAs and their photos,
// sites, police-feed parameters and entries, schedule monitor), working on the in-memory store and
// keeping uploaded files under the server's web root.
using RennoLia.Shared;
using RennoLia.Shared.Articles;
using RennoLia.Shared.WijkBoaData;

namespace RennoLia.Server.Api
{
    public static class BeheerApi
    {
        public static void MapBeheerApi(this WebApplication app)
        {
            // Articles (GET list and GET {id} are in the public area).
            app.MapPost("api/Article", (Articles a, Store store) =>
            {
                lock (store.Lock)
                {
                    a.Id = Store.NextId(store.Articles, x => x.Id);
                    a.Published = DateTime.Now;
                    store.Articles.Add(a);
                }
                return Results.Ok(a);
            });
            app.MapPut("api/Article", (Articles a, Store store) =>
                store.Replace(store.Articles, x => x.Id == a.Id, a) ? Results.Ok(a) : Results.NotFound());
            app.MapDelete("api/Article/{id:int}", (int id, Store store) =>
            {
                lock (store.Lock) return store.Articles.RemoveAll(x => x.Id == id) > 0 ? Results.Ok() : Results.NotFound();
            });
            app.MapGet("api/Article/GetTeasers", (IWebHostEnvironment env) =>
            {
                var dir = Folder(env, "images/teasers");
                return Directory.GetFiles(dir).Select(f => new TeaserFile { filename = Path.GetFileName(f) }).OrderBy(t => t.filename).ToList();
            });
            app.MapPost("api/Article/SaveTeaser", (HttpRequest req, IWebHostEnvironment env) => SaveUpload(req, env, "images/teasers"));
            app.MapPost("api/Article/Remove", (HttpRequest req, IWebHostEnvironment env) => RemoveUpload(req, env, "images/teasers"));
            app.MapPost("api/Article/SaveImage", (HttpRequest req, IWebHostEnvironment env) => SaveUpload(req, env, "images"));

            // BOAs, written as the grid's WebApiAdaptor sends them (GET is in the public area).
            app.MapPost("api/BoaBeheer", (WijkBoa b, Store store) =>
            {
                if (string.IsNullOrEmpty(b.uid)) b.uid = Guid.NewGuid().ToString();
                lock (store.Lock) store.Boas.Add(b);
                return Results.Ok(b);
            });
            app.MapPut("api/BoaBeheer", (WijkBoa b, Store store) =>
                store.Replace(store.Boas, x => x.uid == b.uid, b) ? Results.Ok(b) : Results.NotFound());
            app.MapDelete("api/BoaBeheer/{uid}", (string uid, Store store) =>
            {
                lock (store.Lock) return store.Boas.RemoveAll(x => x.uid == uid) > 0 ? Results.Ok() : Results.NotFound();
            });
            app.MapPost("api/BoaBeheer/SaveImage", (HttpRequest req, IWebHostEnvironment env) => SaveUpload(req, env, "images/boas"));
            app.MapPost("api/BoaBeheer/RemoveImage", (HttpRequest req, IWebHostEnvironment env) => RemoveUpload(req, env, "images/boas"));
            app.MapPost("api/BoaBeheer/DeleteImage", (WijkBoa b, Store store, IWebHostEnvironment env) =>
            {
                lock (store.Lock)
                {
                    var stored = store.Boas.FirstOrDefault(x => x.uid == b.uid);
                    if (stored == null) return Results.NotFound();
                    DeleteFile(env, "images/boas", stored.afbeelding);
                    stored.afbeelding = "";
                }
                return Results.Ok();
            });

            // Sites: the same list under two URLs.
            Func<Store, List<AAParams>> sites = store => { lock (store.Lock) return store.Sites.ToList(); };
            app.MapGet("api/AAData", sites);
            app.MapGet("api/Sites", sites);
            app.MapPost("api/AAData", (AAParams s, Store store) =>
            {
                lock (store.Lock)
                {
                    s.cityId = Store.NextId(store.Sites, x => x.cityId);
                    store.Sites.Add(s);
                }
                return Results.Ok(s);
            });
            app.MapPut("api/AAData", (AAParams s, Store store) =>
                store.Replace(store.Sites, x => x.cityId == s.cityId, s) ? Results.Ok(s) : Results.NotFound());

            // Police-feed parameters, keyed by dataclass and cityid.
            app.MapGet("api/PolDataParams", (Store store) => { lock (store.Lock) return store.PolDataParams.ToList(); });
            app.MapPost("api/PolDataParams", (PolDataParams p, Store store) =>
            {
                lock (store.Lock) store.PolDataParams.Add(p);
                return Results.Ok(p);
            });
            app.MapPut("api/PolDataParams", (PolDataParams p, Store store) =>
                store.Replace(store.PolDataParams, x => x.dataclass == p.dataclass && x.cityid == p.cityid, p) ? Results.Ok(p) : Results.NotFound());

            // What the feed store holds: one entry per feed, loaded when the store started.
            app.MapGet("api/getpentries", (Store store) =>
            {
                lock (store.Lock)
                    return store.Feeds().Select(f => new PolDataEntry { dataclass = f.dataclass, cityid = 1, lastupdated = store.StartedAt }).ToList();
            });

            // The stand-in's own tasks: loading each feed at start, with its result.
            app.MapGet("api/beheer/schedulemonitor", (Store store) =>
            {
                lock (store.Lock)
                    return store.Feeds().Select(f => new ScheduleMonitor { Name = "Feed laden: " + f.dataclass, Result = f.count > 0 ? "OK" : "Leeg", LastRun = store.StartedAt }).ToList();
            });
        }

        /// <summary>The folder under the web root, made when missing.</summary>
        private static string Folder(IWebHostEnvironment env, string folder)
        {
            var dir = Path.Combine(env.WebRootPath ?? Path.Combine(env.ContentRootPath, "wwwroot"), folder);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Stores the file of the multipart field UploadFiles under its own name.</summary>
        private static async Task<IResult> SaveUpload(HttpRequest req, IWebHostEnvironment env, string folder)
        {
            var form = await req.ReadFormAsync();
            var file = form.Files["UploadFiles"];
            if (file == null) return Results.BadRequest();
            var name = Path.GetFileName(file.FileName);
            await using (var stream = File.Create(Path.Combine(Folder(env, folder), name)))
                await file.CopyToAsync(stream);
            return Results.Ok(name);
        }

        /// <summary>Deletes the file named by the multipart field UploadFiles.</summary>
        private static async Task<IResult> RemoveUpload(HttpRequest req, IWebHostEnvironment env, string folder)
        {
            var form = await req.ReadFormAsync();
            DeleteFile(env, folder, form.Files["UploadFiles"]?.FileName ?? form["UploadFiles"].ToString());
            return Results.Ok();
        }

        private static void DeleteFile(IWebHostEnvironment env, string folder, string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            var path = Path.Combine(Folder(env, folder), Path.GetFileName(name));
            if (File.Exists(path)) File.Delete(path);
        }
    }
}
