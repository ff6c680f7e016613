// Stand-in for the RennoLia API server (not part of this product's sources): hosts the
// WebAssembly client and serves the routes the client calls from an in-memory store.
using Microsoft.AspNetCore.Authentication.Cookies;
using RennoLia.Server;
using RennoLia.Server.Api;

var builder = WebApplication.CreateBuilder(args);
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
app.MapAccountApi();
app.MapBeheerApi();

app.MapFallbackToFile("index.html");

app.Run();

public partial class Program { }
