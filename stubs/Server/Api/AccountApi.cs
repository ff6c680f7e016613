// Stand-in for the sign-in server (OpenID Connect), which can't be had: the client settings that
// AddApiAuthorization reads, discovery, a plain e-mail login form, code + PKCE tokens, userinfo and
// end session. No passwords and no security hardening: it only lets the client's own code run.
using System.Collections.Concurrent;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.WebUtilities;
using RennoLia.Shared.ApplicationUser;

namespace RennoLia.Server.Api
{
    public static class AccountApi
    {
        public const string ClientId = "RennoLia.Client";
        public const string ApiScope = "RennoLia.ServerAPI";
        private const string Scopes = ApiScope + " openid profile";

        /// <summary>The signing key, made when the server starts.</summary>
        private static readonly RSA Key = RSA.Create(2048);
        private static readonly string KeyId = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));

        /// <summary>Authorization codes not yet exchanged.</summary>
        private static readonly ConcurrentDictionary<string, CodeGrant> Codes = new();

        private record CodeGrant(string UserId, string RedirectUri, string CodeChallenge, string Nonce, string Scope, DateTimeOffset Expires);

        public static void MapAccountApi(this WebApplication app)
        {
            app.MapGet("_configuration/" + ClientId, (HttpContext ctx) =>
            {
                var origin = Origin(ctx);
                return Results.Json(new Dictionary<string, string>
                {
                    ["authority"] = origin,
                    ["client_id"] = ClientId,
                    ["redirect_uri"] = origin + "/authentication/login-callback",
                    ["post_logout_redirect_uri"] = origin + "/authentication/logout-callback",
                    ["response_type"] = "code",
                    ["scope"] = Scopes,
                });
            });

            app.MapGet(".well-known/openid-configuration", (HttpContext ctx) =>
            {
                var origin = Origin(ctx);
                return Results.Json(new Dictionary<string, object>
                {
                    ["issuer"] = origin,
                    ["authorization_endpoint"] = origin + "/connect/authorize",
                    ["token_endpoint"] = origin + "/connect/token",
                    ["userinfo_endpoint"] = origin + "/connect/userinfo",
                    ["end_session_endpoint"] = origin + "/connect/endsession",
                    ["jwks_uri"] = origin + "/.well-known/openid-configuration/jwks",
                    ["scopes_supported"] = Scopes.Split(' '),
                    ["claims_supported"] = new[] { "sub", "name", "role" },
                    ["response_types_supported"] = new[] { "code" },
                    ["response_modes_supported"] = new[] { "query" },
                    ["grant_types_supported"] = new[] { "authorization_code" },
                    ["subject_types_supported"] = new[] { "public" },
                    ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
                    ["code_challenge_methods_supported"] = new[] { "S256" },
                    ["token_endpoint_auth_methods_supported"] = new[] { "none" },
                });
            });

            app.MapGet(".well-known/openid-configuration/jwks", () =>
            {
                var p = Key.ExportParameters(false);
                return Results.Json(new
                {
                    keys = new[]
                    {
                        new { kty = "RSA", use = "sig", alg = "RS256", kid = KeyId, n = WebEncoders.Base64UrlEncode(p.Modulus), e = WebEncoders.Base64UrlEncode(p.Exponent) },
                    },
                });
            });

            app.MapGet("connect/authorize", (HttpContext ctx, Store store) =>
            {
                var q = ctx.Request.Query.ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
                var bad = CheckAuthorizeRequest(ctx, q);
                if (bad != null) return bad;

                // Already signed in on the stand-in's own cookie: no form.
                var signedIn = ctx.User.Identity?.IsAuthenticated == true
                    ? store.FindUserById(ctx.User.FindFirstValue("sub"))
                    : null;
                if (signedIn != null && Get(q, "prompt") != "login")
                    return IssueCode(q, signedIn);

                if (Get(q, "prompt") == "none")
                    return Results.Redirect(QueryHelpers.AddQueryString(q["redirect_uri"], new Dictionary<string, string>
                    {
                        ["error"] = "login_required",
                        ["state"] = Get(q, "state") ?? "",
                    }));

                return Results.Content(AccountPages.LoginForm(q, Get(q, "login_hint"), null), "text/html; charset=utf-8");
            });

            app.MapPost("connect/authorize", async (HttpContext ctx, Store store) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                var q = form.Where(kv => kv.Key != "email").ToDictionary(kv => kv.Key, kv => kv.Value.ToString());
                var bad = CheckAuthorizeRequest(ctx, q);
                if (bad != null) return bad;

                var email = form["email"].ToString().Trim();
                var user = store.FindUserByEmail(email);
                if (user == null)
                    return Results.Content(AccountPages.LoginForm(q, email,
                        "Er is geen gebruiker met dit e-mailadres geregistreerd."), "text/html; charset=utf-8");

                var identity = new ClaimsIdentity(new[] { new Claim("sub", user.Id), new Claim("name", DisplayName(user)) },
                    CookieAuthenticationDefaults.AuthenticationScheme, "name", "role");
                await ctx.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(identity));
                return IssueCode(q, user);
            });

            app.MapPost("connect/token", async (HttpContext ctx, Store store) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                // Only the authorization_code grant is served, and the response carries no
                // refresh_token. OAuth 2.0 also defines a refresh_token grant, which this stub
                // answers with unsupported_grant_type, so the client must go back to the authorize
                // endpoint once the hour is up.
                if (form["grant_type"] != "authorization_code")
                    return TokenError("unsupported_grant_type");
                if (!Codes.TryRemove(form["code"].ToString(), out var grant) || grant.Expires < DateTimeOffset.UtcNow)
                    return TokenError("invalid_grant");
                if (grant.RedirectUri != form["redirect_uri"] || form["client_id"] != ClientId)
                    return TokenError("invalid_grant");
                var challenge = WebEncoders.Base64UrlEncode(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString())));
                if (challenge != grant.CodeChallenge)
                    return TokenError("invalid_grant");

                var user = store.FindUserById(grant.UserId);
                if (user == null) return TokenError("invalid_grant");

                var origin = Origin(ctx);
                var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                const int lifetime = 3600;

                var idClaims = UserClaims(user, store);
                idClaims["iss"] = origin;
                idClaims["aud"] = ClientId;
                idClaims["iat"] = now;
                idClaims["nbf"] = now;
                idClaims["exp"] = now + lifetime;
                idClaims["auth_time"] = now;
                if (!string.IsNullOrEmpty(grant.Nonce)) idClaims["nonce"] = grant.Nonce;

                var accessClaims = UserClaims(user, store);
                accessClaims["iss"] = origin;
                accessClaims["aud"] = ApiScope;
                accessClaims["client_id"] = ClientId;
                accessClaims["scope"] = grant.Scope.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                accessClaims["iat"] = now;
                accessClaims["nbf"] = now;
                accessClaims["exp"] = now + lifetime;

                ctx.Response.Headers.CacheControl = "no-store";
                return Results.Json(new Dictionary<string, object>
                {
                    ["id_token"] = Jwt(idClaims),
                    ["access_token"] = Jwt(accessClaims),
                    ["token_type"] = "Bearer",
                    ["expires_in"] = lifetime,
                    ["scope"] = grant.Scope,
                });
            });

            app.MapMethods("connect/userinfo", new[] { "GET", "POST" }, (HttpContext ctx, Store store) =>
            {
                var header = ctx.Request.Headers.Authorization.ToString();
                var payload = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                    ? ReadJwt(header["Bearer ".Length..].Trim())
                    : null;
                var user = payload != null && payload.Value.TryGetProperty("sub", out var sub)
                    ? store.FindUserById(sub.GetString())
                    : null;
                if (user == null)
                {
                    ctx.Response.Headers.WWWAuthenticate = "Bearer error=\"invalid_token\"";
                    return Results.Unauthorized();
                }
                return Results.Json(UserClaims(user, store));
            });

            app.MapGet("connect/endsession", async (HttpContext ctx) =>
            {
                await ctx.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
                var target = ctx.Request.Query["post_logout_redirect_uri"].ToString();
                if (target != Origin(ctx) + "/authentication/logout-callback")
                    return Results.Redirect("/");
                var state = ctx.Request.Query["state"].ToString();
                return Results.Redirect(state == "" ? target : QueryHelpers.AddQueryString(target, "state", state));
            });

            app.MapAccountPages();
        }

        /// <summary>The origin of the request, e.g. http://127.0.0.1:5080 (the authority and issuer).</summary>
        public static string Origin(HttpContext ctx) => $"{ctx.Request.Scheme}://{ctx.Request.Host}";

        /// <summary>The name shown for a user: the full name, or the e-mail address when there is none.</summary>
        public static string DisplayName(ApplicationUser user)
        {
            var full = $"{user.FirstName} {user.LastName}".Trim();
            return full != "" ? full : user.NormalizedEmail?.ToLowerInvariant() ?? "";
        }

        /// <summary>The claims of a user in tokens and userinfo: sub, name and role as an array.</summary>
        private static Dictionary<string, object> UserClaims(ApplicationUser user, Store store) => new()
        {
            ["sub"] = user.Id,
            ["name"] = DisplayName(user),
            ["role"] = store.RolesOf(user.Id).ToArray(),
        };

        private static string Get(Dictionary<string, string> q, string key) =>
            q.TryGetValue(key, out var v) && v != "" ? v : null;

        /// <summary>Null when the authorize request is one this stand-in serves; otherwise the answer to give.</summary>
        private static IResult CheckAuthorizeRequest(HttpContext ctx, Dictionary<string, string> q)
        {
            if (Get(q, "client_id") != ClientId)
                return Results.BadRequest("unknown client_id");
            if (Get(q, "redirect_uri") != Origin(ctx) + "/authentication/login-callback")
                return Results.BadRequest("unknown redirect_uri");
            // A wrong response_type or missing S256 PKCE gets a plain 400 here even when client
            // and redirect URI are valid; OAuth 2.0 has such errors sent back to the redirect URI
            // as an error parameter.
            if (Get(q, "response_type") != "code")
                return Results.BadRequest("response_type must be code");
            if (Get(q, "code_challenge") == null || Get(q, "code_challenge_method") != "S256")
                return Results.BadRequest("PKCE with S256 is required");
            return null;
        }

        private static IResult IssueCode(Dictionary<string, string> q, ApplicationUser user)
        {
            var code = WebEncoders.Base64UrlEncode(RandomNumberGenerator.GetBytes(32));
            Codes[code] = new CodeGrant(user.Id, q["redirect_uri"], q["code_challenge"], Get(q, "nonce"),
                Get(q, "scope") ?? Scopes, DateTimeOffset.UtcNow.AddMinutes(5));
            var answer = new Dictionary<string, string> { ["code"] = code };
            if (Get(q, "state") != null) answer["state"] = q["state"];
            return Results.Redirect(QueryHelpers.AddQueryString(q["redirect_uri"], answer));
        }

        private static IResult TokenError(string error) =>
            Results.Json(new { error }, statusCode: StatusCodes.Status400BadRequest);

        /// <summary>A JWT signed with RS256 by the server's key.</summary>
        private static string Jwt(Dictionary<string, object> claims)
        {
            var header = new { alg = "RS256", typ = "JWT", kid = KeyId };
            var signingInput = WebEncoders.Base64UrlEncode(JsonSerializer.SerializeToUtf8Bytes(header)) + "." +
                               WebEncoders.Base64UrlEncode(JsonSerializer.SerializeToUtf8Bytes(claims));
            var signature = Key.SignData(Encoding.ASCII.GetBytes(signingInput), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return signingInput + "." + WebEncoders.Base64UrlEncode(signature);
        }

        /// <summary>The payload of a JWT that this server signed and that has not expired, or null.</summary>
        private static JsonElement? ReadJwt(string token)
        {
            try
            {
                var parts = token.Split('.');
                if (parts.Length != 3) return null;
                var ok = Key.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]),
                    WebEncoders.Base64UrlDecode(parts[2]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                if (!ok) return null;
                var payload = JsonDocument.Parse(WebEncoders.Base64UrlDecode(parts[1])).RootElement;
                if (payload.GetProperty("exp").GetInt64() < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return null;
                return payload;
            }
            catch (Exception e) when (e is FormatException or JsonException or KeyNotFoundException or InvalidOperationException)
            {
                return null;
            }
        }
    }
}
