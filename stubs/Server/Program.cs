// Stand-in for the RennoLia API server (not part of this product's sources): hosts the
// WebAssembly client and serves the routes the client calls from an in-memory store.
using Microsoft.AspNetCore.Authentication.Cookies;
using RennoLia.Server;
using RennoLia.Server.Api;

var builder = WebApplication.CreateBuilder(args);
// Serves the client's files from the build output in every environment, not only Development.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddSingleton<Store>();
builder.Services.AddSignalR();
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie();

var app = builder.Build();

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
app.UseRouting();
app.UseAuthentication();

app.MapHub<AAHub>("/hubs/aahub");
app.MapSysApi();
app.MapMembersApi();
app.MapUsersApi();
app.MapMapsApi();
app.MapPublicApi();
app.MapAccountApi();
app.MapNieuwsbriefApi();
app.MapBeheerApi();

app.MapFallbackToFile("index.html");

app.Run();

public partial class Program { }
