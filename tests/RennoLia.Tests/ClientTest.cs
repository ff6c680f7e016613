using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using RennoLia.Server;
using RennoLia.Shared.Articles;

// Each test class starts its own server; run them one after the other so that the pages' own
// loads, not the machine's load, decide when a render happens.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RennoLia.Tests
{
    /// <summary>
    /// The stand-in server, started once per test class.
    /// </summary>
    public class ServerFactory : WebApplicationFactory<Program>
    {
        public Store Store => Services.GetRequiredService<Store>();
    }

    /// <summary>
    /// A bUnit context with the client's services registered as Program registers them, talking
    /// to the stand-in server, with bUnit's own authorisation in place.
    /// </summary>
    public abstract class ClientTest : BunitContext, IClassFixture<ServerFactory>
    {
        protected readonly ServerFactory Server;
        protected readonly BunitAuthorizationContext Auth;

        static ClientTest()
        {
            // The test classes run side by side against their own servers; give renders time.
            DefaultWaitTimeout = TimeSpan.FromSeconds(15);
        }

        protected ClientTest(ServerFactory server)
        {
            Server = server;
            RennoLia.Client.Program.AddServices(Services, "http://localhost/");
            Services.AddScoped(_ => server.CreateClient());
            Auth = AddAuthorization();
            JSInterop.Mode = JSRuntimeMode.Loose;
        }

        /// <summary>A published article put straight into the server's store.</summary>
        protected Articles SeedArticle(string title)
        {
            var a = new Articles { Title = title, Intro = "intro " + title, Maintext = "<p>tekst</p>", Publish = true };
            lock (Server.Store.Lock)
            {
                a.Id = Store.NextId(Server.Store.Articles, x => x.Id);
                Server.Store.Articles.Add(a);
            }
            return a;
        }

        /// <summary>
        /// Retries an assertion on the server's store, which changes without a render.
        /// </summary>
        protected static void Eventually(Action assertion)
        {
            for (var i = 0; ; i++)
            {
                try { assertion(); return; }
                catch when (i < 50) { Thread.Sleep(100); }
            }
        }
    }
}
