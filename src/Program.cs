/*
 * Starts the WebAssembly client by mounting App at #app and HeadOutlet after the head, then
 * registering the services through AddServices with the host's base address, and finally running
 * the host.
 */
using BytexDigital.Blazor.Components.CookieConsent;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using RennoLia.Client.Services;
using RennoLia.Shared.Services;

namespace RennoLia.Client
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            builder.RootComponents.Add<App>("#app");
            builder.RootComponents.Add<HeadOutlet>("head::after");

            AddServices(builder.Services, builder.HostEnvironment.BaseAddress);

            await builder.Build().RunAsync();
        }

        /// <summary>
        /// The client's services; the tests register them through this method too.
        /// </summary>
        public static void AddServices(IServiceCollection services, string baseAddress)
        {
            // The HttpClient is rooted at the app's own base address, so relative paths such as
            // usr/getusers reach the server that served the app. In WebAssembly a scoped service
            // lives as long as the app instance.
            services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(baseAddress) });
            services.AddScoped<ToastService>();
            services.AddScoped<SysService>();
            services.AddScoped<AADataService>();
            services.AddScoped<PolDataService>();
            services.AddScoped<AAUserService>();
            services.AddScoped<ArticleService>();
            services.AddScoped<GeoService>();
            services.AddScoped<BeheerService>();
            services.AddScoped<CookieConsentService>();
            // CustomUserFactory takes the place of the default factory that builds the app's user
            // from the signed-in account's claims.
            services.AddApiAuthorization()
                .AddAccountClaimsPrincipalFactory<CustomUserFactory>();
        }
    }
}
