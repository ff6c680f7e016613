// Stand-in for the sign-in server's own pages, which can't be had: the login form, the register form
// and plain Identity/Account/Manage pages, all as plain server-rendered HTML. The signed-in state of
// these pages is the stand-in's cookie; there are no passwords.
using System.Net;
using System.Security.Claims;
using System.Text;
using RennoLia.Shared.ApplicationUser;

namespace RennoLia.Server.Api
{
    public static class AccountPages
    {
        public static readonly string[] Wijken =
        {
            "Marsdijk", "Peelo", "Pittelo", "Assen-Oost", "Lariks", "Assen-West", "Kloosterveen", "Centrum", "Noorderpark", "Loon",
        };

        private const string Html = "text/html; charset=utf-8";

        private static string E(string value) => WebUtility.HtmlEncode(value ?? "");

        private static string Page(string title, string body) =>
            "<!DOCTYPE html><html lang=\"nl\"><head><meta charset=\"utf-8\" />" +
            "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\" />" +
            $"<title>{E(title)} - LanneVik!</title><link href=\"/lib/bootstrap/bootstrap.min.css\" rel=\"stylesheet\" /></head>" +
            $"<body><div class=\"container my-4\" style=\"max-width:40rem\"><p><a href=\"/\">LanneVik!</a></p><h1>{E(title)}</h1>{body}</div></body></html>";

        private static string Alert(string message) =>
            message == null ? "" : $"<div class=\"alert alert-danger\" role=\"alert\">{E(message)}</div>";

        private static string Field(string name, string label, string value, string type = "text", bool required = false) =>
            $"<div class=\"form-group\"><label for=\"{name}\">{E(label)}</label>" +
            $"<input class=\"form-control\" id=\"{name}\" name=\"{name}\" type=\"{type}\" value=\"{E(value)}\"{(required ? " required" : "")} /></div>";

        /// <summary>The login form at the authorize endpoint; the request's parameters ride along as hidden fields.</summary>
        public static string LoginForm(Dictionary<string, string> request, string email, string error)
        {
            var hidden = new StringBuilder();
            foreach (var (key, value) in request)
                hidden.Append($"<input type=\"hidden\" name=\"{E(key)}\" value=\"{E(value)}\" />");
            var body =
                Alert(error) +
                "<p>Log in met het e-mailadres waarmee u bent geregistreerd.</p>" +
                "<form method=\"post\" action=\"/connect/authorize\">" + hidden +
                Field("email", "E-mailadres", email, "email", required: true) +
                "<button type=\"submit\" class=\"btn btn-primary\">Inloggen</button></form>" +
                "<p class=\"mt-3\">Nog geen account? <a href=\"/Identity/Account/Register?returnUrl=%2Fauthentication%2Flogin\">Registreren</a></p>";
            return Page("Inloggen", body);
        }

        private static string RegisterForm(IDictionary<string, string> v, string returnUrl, string error)
        {
            string Val(string key) => v.TryGetValue(key, out var s) ? s : "";
            var options = new StringBuilder("<option value=\"\">Kies uw wijk</option>");
            foreach (var wijk in Wijken)
                options.Append($"<option value=\"{E(wijk)}\"{(Val("WijkId") == wijk ? " selected" : "")}>{E(wijk)}</option>");
            var body =
                Alert(error) +
                "<form method=\"post\" action=\"/Identity/Account/Register\">" +
                $"<input type=\"hidden\" name=\"returnUrl\" value=\"{E(returnUrl)}\" />" +
                Field("FirstName", "Voornaam", Val("FirstName"), required: true) +
                Field("LastName", "Achternaam", Val("LastName"), required: true) +
                Field("Email", "E-mailadres", Val("Email"), "email", required: true) +
                Field("PhoneNumber", "Telefoonnummer", Val("PhoneNumber"), "tel") +
                Field("StreetName", "Straat", Val("StreetName")) +
                Field("HouseNumber", "Huisnummer", Val("HouseNumber")) +
                Field("PostCode", "Postcode", Val("PostCode")) +
                Field("City", "Woonplaats", Val("City")) +
                "<div class=\"form-group\"><label for=\"WijkId\">Wijk</label>" +
                $"<select class=\"form-control\" id=\"WijkId\" name=\"WijkId\" required>{options}</select></div>" +
                "<button type=\"submit\" class=\"btn btn-primary\">Registreren</button></form>";
            return Page("Registreren", body);
        }

        /// <summary>A local path to go on to, or the client's login page.</summary>
        private static string LocalOrLogin(string returnUrl) =>
            !string.IsNullOrEmpty(returnUrl) && returnUrl.StartsWith('/') && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\")
                ? returnUrl
                : "/authentication/login";

        public static void MapAccountPages(this WebApplication app)
        {
            // Registration asks for no password and the new user is stored with EmailConfirmed
            // set, whereas the default Register page of ASP.NET Core Identity asks for a password
            // and its confirmation.
            app.MapGet("Identity/Account/Register", (HttpContext ctx) =>
                Results.Content(RegisterForm(new Dictionary<string, string>(), ctx.Request.Query["returnUrl"], null), Html));

            app.MapPost("Identity/Account/Register", async (HttpContext ctx, Store store, IConfiguration config) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                var v = form.ToDictionary(kv => kv.Key, kv => kv.Value.ToString().Trim());
                string Val(string key) => v.TryGetValue(key, out var s) ? s : "";
                var returnUrl = Val("returnUrl");

                string error = null;
                if (Val("FirstName") == "" || Val("LastName") == "")
                    error = "Vul uw voornaam en achternaam in.";
                else if (!Val("Email").Contains('@'))
                    error = "Vul een geldig e-mailadres in.";
                else if (!Wijken.Contains(Val("WijkId")))
                    error = "Kies uw wijk.";
                else if (store.FindUserByEmail(Val("Email")) != null)
                    error = "Er is al een gebruiker met dit e-mailadres geregistreerd.";
                if (error != null)
                    return Results.Content(RegisterForm(v, returnUrl, error), Html);

                var user = new ApplicationUser
                {
                    Id = Guid.NewGuid().ToString(),
                    FirstName = Val("FirstName"),
                    LastName = Val("LastName"),
                    NormalizedEmail = Val("Email").ToUpperInvariant(),
                    EmailConfirmed = true,
                    PhoneNumber = Val("PhoneNumber") == "" ? null : Val("PhoneNumber"),
                    StreetName = Val("StreetName"),
                    HouseNumber = Val("HouseNumber"),
                    PostCode = Val("PostCode"),
                    City = Val("City"),
                    WijkId = Val("WijkId"),
                };
                var roles = new List<string> { "User" };
                var admins = config.GetSection("AdminEmails").Get<string[]>() ?? Array.Empty<string>();
                if (admins.Any(a => string.Equals(a.Trim(), Val("Email"), StringComparison.OrdinalIgnoreCase)))
                    roles.Insert(0, "Admin");

                lock (store.Lock)
                {
                    if (store.Users.Any(u => u.NormalizedEmail == user.NormalizedEmail))
                        return Results.Content(RegisterForm(v, returnUrl, "Er is al een gebruiker met dit e-mailadres geregistreerd."), Html);
                    store.Users.Add(user);
                    store.Roles[user.Id] = roles;
                }
                // The address service places the new user's street and finds its alert group.
                store.Locate();
                return Results.Redirect(LocalOrLogin(returnUrl));
            });

            app.MapGet("Identity/Account/Manage", (HttpContext ctx, Store store) => Manage(ctx, store, "Profiel", user =>
                Table(("Naam", $"{user.FirstName} {user.LastName}"),
                      ("Telefoonnummer", user.PhoneNumber),
                      ("Adres", $"{user.StreetName} {user.HouseNumber}"),
                      ("Postcode en woonplaats", $"{user.PostCode} {user.City}"),
                      ("Wijk", user.WijkId),
                      ("Rollen", string.Join(", ", store.RolesOf(user.Id))))));

            // Only shows the address and whether it is confirmed; the default Email page of
            // ASP.NET Core Identity also takes a new address and can send the confirmation mail
            // again.
            app.MapGet("Identity/Account/Manage/Email", (HttpContext ctx, Store store) => Manage(ctx, store, "E-mail", user =>
                Table(("E-mailadres", user.NormalizedEmail?.ToLowerInvariant()),
                      ("Bevestigd", user.EmailConfirmed ? "ja" : "nee"))));

            app.MapGet("Identity/Account/Manage/ChangePassword", (HttpContext ctx, Store store) => Manage(ctx, store, "Wachtwoord", user =>
                "<p>Deze stand-in van de inlogserver kent geen wachtwoorden: u logt in met alleen uw e-mailadres. " +
                "Er is dus geen wachtwoord om te wijzigen.</p>"));

            // Lists every public property of the user as text and offers no download or delete,
            // both of which the default PersonalData page of ASP.NET Core Identity has.
            app.MapGet("Identity/Account/Manage/PersonalData", (HttpContext ctx, Store store) => Manage(ctx, store, "Persoonsgegevens", user =>
                "<p>Dit zijn alle gegevens die over u zijn opgeslagen.</p>" +
                Table(typeof(ApplicationUser).GetProperties()
                    .Select(p => (p.Name, Convert.ToString(p.GetValue(user)))).ToArray())));
        }

        private static string Table(params (string Label, string Value)[] rows)
        {
            var sb = new StringBuilder("<table class=\"table table-sm\"><tbody>");
            foreach (var (label, value) in rows)
                sb.Append($"<tr><th scope=\"row\">{E(label)}</th><td>{E(value)}</td></tr>");
            return sb.Append("</tbody></table>").ToString();
        }

        /// <summary>A manage page for the user signed in on the stand-in's cookie.</summary>
        private static IResult Manage(HttpContext ctx, Store store, string title, Func<ApplicationUser, string> content)
        {
            var user = ctx.User.Identity?.IsAuthenticated == true ? store.FindUserById(ctx.User.FindFirstValue("sub")) : null;
            if (user == null)
                return Results.Content(Page("Mijn account",
                    "<p>U bent niet ingelogd.</p><p><a href=\"/authentication/login\">Inloggen</a></p>"), Html);

            var nav = new StringBuilder("<ul class=\"nav nav-tabs mb-3\">");
            foreach (var (path, label) in new[] { ("", "Profiel"), ("/Email", "E-mail"), ("/ChangePassword", "Wachtwoord"), ("/PersonalData", "Persoonsgegevens") })
                nav.Append($"<li class=\"nav-item\"><a class=\"nav-link{(label == title ? " active" : "")}\" href=\"/Identity/Account/Manage{path}\">{E(label)}</a></li>");
            nav.Append("</ul>");
            return Results.Content(Page("Mijn account",
                $"<p>Ingelogd als {E(AccountApi.DisplayName(user))}.</p>{nav}<h2 class=\"h4\">{E(title)}</h2>{content(user)}"), Html);
        }
    }
}
