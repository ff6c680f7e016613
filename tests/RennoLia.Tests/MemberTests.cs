/*
 * Tests the member and admin pages of the client with bUnit against an in-process server. Each
 * test seeds the server's in-memory store through Server.Store, always under Store.Lock because
 * the server reads the same lists. It then sets bUnit's fake authorisation, renders a component
 * and waits with WaitForAssertion, since pages fetch their data over HTTP after the first render.
 * SignIn links the two sides: it stores a user and puts that user's Id in the "sub" claim, so the
 * rendered pages find that stored record. Several tests change shared store data and restore it
 * afterwards, or keep to values other tests do not assert on.
 */
using System.Globalization;
using System.Security.Claims;
using System.Text.Json;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using RennoLia.Client;
using RennoLia.Client.Pages;
using RennoLia.Client.Shared;
using RennoLia.Shared.ApplicationUser;
using RennoLia.Shared.WijkAgentData;

namespace RennoLia.Tests
{
    /// <summary>
    /// Server, Services, Auth, Render and JSInterop used below are inherited from ClientTest, which
    /// receives the ServerFactory fixture through this constructor.
    /// </summary>
    public class MemberTests : ClientTest
    {
        public MemberTests(ServerFactory server) : base(server) { }

        /// <summary>Puts a member of Marsdijk in the store and signs them in with bUnit's authorisation.</summary>
        private ApplicationUser SignIn()
        {
            // The wijk and alert group values must exist in the seeded store data, because the
            // portal and Mijn wijk tests assert on texts and charts keyed by them; JoinedWA starts
            // true so the re-add test can see it turn false.
            var user = new ApplicationUser
            {
                Id = Guid.NewGuid().ToString(), FirstName = "Anna", LastName = "de Vries", NormalizedEmail = "ANNA@EXAMPLE.ORG",
                PhoneNumber = "0612345678", StreetName = "Kerkstraat", HouseNumber = "1", PostCode = "9401 AA", City = "Assen",
                WijkId = "Marsdijk", AlertGroepId = "Marsdijk-Noord", JoinedWA = true,
            };
            // The same instance is added, not a copy, so tests that later change user.WijkId under
            // the lock change what the server reads.
            lock (Server.Store.Lock) Server.Store.Users.Add(user);
            // The name matches NormalizedEmail in lower case, and the "sub" claim carries the
            // stored Id that the pages look the user up by.
            Auth.SetAuthorized("anna@example.org");
            Auth.SetClaims(new Claim("sub", user.Id));
            return user;
        }

        [Fact]
        public async Task Role_array_becomes_separate_claims_and_header_and_footer_follow_sign_in()
        {
            // Resolves the claims factory the client registered, so the test checks the app's own
            // mapping and not a default one.
            var factory = Services.GetRequiredService<AccountClaimsPrincipalFactory<RemoteUserAccount>>();
            var account = JsonSerializer.Deserialize<RemoteUserAccount>("{\"sub\":\"1\",\"name\":\"anna@example.org\",\"role\":[\"Admin\",\"User\"]}");
            // With RoleClaim set to "role", IsInRole can only succeed for both names if the JSON
            // array was split into one claim per element; a single claim holding the raw array
            // would fail both checks.
            var principal = await factory.CreateUserAsync(account, new RemoteAuthenticationUserOptions { AuthenticationType = "oidc", NameClaim = "name", RoleClaim = "role" });
            Assert.True(principal.IsInRole("Admin") && principal.IsInRole("User"));

            // Rendered before any Auth call, so the layout sees an anonymous user and offers
            // register and login links.
            var guest = Render<MainLayout>();
            Assert.NotNull(guest.Find("footer a[href='authentication/register']"));
            Assert.NotNull(guest.Find("header a[href='authentication/login']"));

            // A new layout is rendered after signing in, so the assertions below do not depend on
            // the first render updating.
            Auth.SetAuthorized("anna@example.org");
            Auth.SetRoles("Admin");
            var member = Render<MainLayout>();
            Assert.NotNull(member.Find("footer a[href='authentication/profile']"));
            Assert.Contains("Uitloggen", member.Find("header").TextContent);
            // The management link is expected here with the Admin role set just above.
            Assert.NotNull(member.Find("header a[href='beheer']"));
            // FindAll over the whole layout, so a login link left in either header or footer fails
            // the test.
            Assert.Empty(member.FindAll("a[href='authentication/login']"));
        }

        [Fact]
        public void Portal_shows_profile_wijk_card_alert_groups_and_opens_the_chip_links()
        {
            // The officer's werkgebied names the member's wijk, and the assertion below expects
            // this officer on the portal card; empty Afbeelding and Twitter objects are supplied
            // rather than left null.
            lock (Server.Store.Lock)
                Server.Store.Wijkagenten.Add(new Wijkagentenn { uid = "wa1", naam = "Agent Jansen", werkgebied = "Assen Marsdijk", url = "https://example.org/jansen", afbeelding = new Afbeelding(), twitter = new Twitter() });
            SignIn();

            var cut = Render<Portaal>();

            // The user record arrives by HTTP after the first render, so the name is awaited for
            // up to five seconds.
            cut.WaitForAssertion(() => Assert.Contains("Anna de Vries", cut.Markup), TimeSpan.FromSeconds(5));
            // Counts only data rows (tr.e-row) of the grid, so header rows do not add to the
            // expected three.
            cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll(".e-grid tr.e-row").Count), TimeSpan.FromSeconds(5));
            Assert.Contains("Agent Jansen", cut.Markup);
            Assert.Contains("Politie Inloop spreekuur", cut.Markup);
            Assert.Contains("Marsdijk ligt in het noordoosten", cut.Markup);
            Assert.Contains("Marsdijk-Noord", cut.Markup);
            Assert.Contains("<p>0612345678</p>", cut.Markup);

            // The chip does not navigate itself but calls the JS "open" function; VerifyInvoke
            // without a count expects exactly one call so far and returns it, with the URL and
            // "_self" as its arguments.
            cut.FindAll(".e-chip").First(c => c.TextContent.Contains("Profiel bewerken")).Click();
            cut.WaitForAssertion(() => Assert.Equal(new object[] { "/Identity/Account/Manage", "_self" }, JSInterop.VerifyInvoke("open").Arguments));
            cut.FindAll(".e-chip").First(c => c.TextContent.Contains("Meer informatie")).Click();
            // After the second chip click two "open" calls exist; index 1 is the newer one, and
            // its second argument must be "_blank" so the page opens in a new tab.
            cut.WaitForAssertion(() => Assert.Equal("_blank", JSInterop.VerifyInvoke("open", 2)[1].Arguments[1]));
        }

        [Fact]
        public async Task Portal_of_a_member_registered_without_phone_in_a_wijk_without_facebook_group_or_twitter_shows_none_of_these()
        {
            // PhoneNumber is sent as an empty string and the wijk is Centrum, which the assertions
            // below expect to have no Facebook group or Twitter account.
            var form = new Dictionary<string, string> { ["FirstName"] = "Bram", ["LastName"] = "Bos", ["Email"] = "bram@example.org", ["PhoneNumber"] = "",
                ["StreetName"] = "Kerkstraat", ["HouseNumber"] = "2", ["PostCode"] = "9401 AB", ["City"] = "Assen", ["WijkId"] = "Centrum" };
            // Registers through the server's own endpoint, so the user is created the way a real
            // registration would create it; the response is not checked, and the lookup on the
            // next lines needs the created record.
            await Server.CreateClient().PostAsync("Identity/Account/Register", new FormUrlEncodedContent(form));
            Auth.SetAuthorized("bram@example.org");
            Auth.SetClaims(new Claim("sub", Server.Store.FindUserByEmail("bram@example.org").Id));

            var cut = Render<Portaal>();

            cut.WaitForAssertion(() => Assert.Contains("Het centrum van Assen", cut.Markup), TimeSpan.FromSeconds(5));
            Assert.DoesNotContain("Facebook groep", cut.Markup);
            Assert.DoesNotContain("Twitter account", cut.Markup);
            Assert.Contains("WhatsApp groep is <b>Centrum Binnenstad!</b>", cut.Markup);
            // The first orange-styled block must hold exactly four paragraphs, so the missing
            // phone, Facebook and Twitter entries add no empty lines.
            Assert.Equal(4, cut.FindAll("div[style*='orange']")[0].QuerySelectorAll("p").Length);
            Assert.DoesNotContain("Opnieuw aan je buurt WhatsApp groep toegevoegd", cut.Markup);
        }

        [Fact]
        public void WhatsApp_re_add_request_is_confirmed_and_held_by_the_server()
        {
            var user = SignIn();
            var cut = Render<Portaal>();

            // The click sits inside WaitForAssertion so it is retried until the chip exists, which
            // happens once the portal has loaded its data.
            cut.WaitForAssertion(() => cut.FindAll(".e-chip").First(c => c.TextContent.Contains("Vraag het hier aan")).Click(), TimeSpan.FromSeconds(5));
            cut.FindAll(".e-dialog button").First(b => b.TextContent == "Verzenden").Click();

            cut.WaitForAssertion(() => Assert.Contains("Verzoek verstuurd", cut.Find(".e-dialog").TextContent), TimeSpan.FromSeconds(5));
            // Read back from the store: the request clears JoinedWA on the server, and the flag
            // was true when SignIn stored the user.
            Assert.False(Server.Store.FindUserById(user.Id).JoinedWA);
        }

        /// <summary>Holds the portal's wijk data request until the test lets it through, as a slow network would.</summary>
        private class SlowWijkData : DelegatingHandler
        {
            /// <summary>
            /// Reached tells the test that the request has arrived; the test completes Release to
            /// let it continue. TrySetResult is used because a second wijk data request would make
            /// SetResult throw.
            /// </summary>
            public readonly TaskCompletionSource Reached = new(), Release = new();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Only the wijk data path is held; the user request and every other call pass
                // straight to the inner handler.
                if (request.RequestUri.AbsolutePath == "/api/wijkdata")
                {
                    Reached.TrySetResult();
                    await Release.Task;
                }
                return await base.SendAsync(request, cancellationToken);
            }
        }

        [Fact]
        public void Portal_answers_clicks_and_opens_the_re_add_dialog_while_the_wijk_data_still_loads()
        {
            var slow = new SlowWijkData();
            // Registered after the defaults, so the page's HttpClient is resolved from this
            // registration and its requests go through the slow handler.
            Services.AddScoped(_ => Server.CreateDefaultClient(slow));
            SignIn();
            var cut = Render<Portaal>();
            // Blocks up to fifteen seconds for the portal to send the wijk data request; Wait
            // returns false on timeout and the assertion then fails instead of hanging.
            Assert.True(slow.Reached.Task.Wait(TimeSpan.FromSeconds(15)));

            // The user has loaded, the wijk data not yet: a click renders the page again.
            cut.FindAll(".e-chip").First(c => c.TextContent.Contains("Meer informatie")).Click();
            // The alert group comes from the user record, which has loaded, so it shows even
            // though the wijk data is still held.
            cut.WaitForAssertion(() => Assert.Contains("Marsdijk-Noord", cut.Markup));
            cut.FindAll(".e-chip").First(c => c.TextContent.Contains("Vraag het hier aan")).Click();
            // Before the wijk data arrives the wijk name is empty, so the dialog header is only
            // the "-Alert!" suffix.
            cut.WaitForAssertion(() => Assert.Equal("-Alert!", cut.Find(".e-dialog .e-dlg-header").TextContent));

            slow.Release.SetResult();
            // Releasing the request fills in the wijk name, and the open dialog's header updates
            // to it.
            cut.WaitForAssertion(() => Assert.Equal("Marsdijk-Alert!", cut.Find(".e-dialog .e-dlg-header").TextContent));
            Assert.Contains("Mijn wijk Facebook groep is", cut.Markup);
        }

        [Fact]
        public void Mijn_wijk_charts_the_monthly_totals_with_range_and_buurt_choice_and_top_lists()
        {
            // The returned instance is kept because the loop below moves this user between wijken.
            var user = SignIn();
            var cut = Render<MijnWijk>();

            // Waits until both charts have rendered: the first for the whole wijk, the second for
            // a buurt.
            cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".e-chart table").Count), TimeSpan.FromSeconds(5));
            var wijk = cut.FindAll(".e-chart table")[0];
            Assert.Equal("Marsdijk", wijk.QuerySelector("caption").TextContent);
            // The default range shows six monthly rows; the range radio below narrows it to three.
            Assert.Equal(6, wijk.QuerySelectorAll("tbody tr").Length);
            // The last row must be the current month, written as the current culture's abbreviated
            // month name, a space and the four-digit year, so the chart runs up to now.
            var now = DateTime.Now;
            Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(now.Month) + " " + now.Year,
                wijk.QuerySelector("tbody tr:last-child td").TextContent);
            Assert.Equal("Marsdijk-Noord", cut.FindAll(".e-chart table")[1].QuerySelector("caption").TextContent);
            // Two top lists, each limited to three items.
            Assert.Equal(2, cut.FindAll(".alert-danger ul").Count);
            Assert.All(cut.FindAll(".alert-danger ul"), ul => Assert.Equal(3, ul.QuerySelectorAll("li").Length));

            // Change(true) checks the radio with value 3, which leaves three rows in the wijk
            // chart.
            cut.Find("input[name='dataRange'][value='3']").Change(true);
            cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll(".e-chart table")[0].QuerySelectorAll("tbody tr").Length));
            // Picking another buurt replaces the caption of the second chart and the buurt name in
            // the text.
            cut.Find("input[name='selbuurt'][value='Marsdijk-Zuid']").Change(true);
            cut.WaitForAssertion(() => Assert.Equal("Marsdijk-Zuid", cut.FindAll(".e-chart table")[1].QuerySelector("caption").TextContent));
            Assert.Contains("in de buurt Marsdijk-Zuid", cut.Markup);

            // A member of each wijk of the data sees the wijk's chart and all its buurten to choose from.
            foreach (var w in Server.Store.Wijken)
            {
                // user is the instance held in the store, so changing it under the lock is enough
                // for the server to serve the new wijk.
                lock (Server.Store.Lock) user.WijkId = w.wijkNaam;
                // Buurten are the store rows of this wijk whose code starts with "BU", titles
                // deduplicated in store order; the page must offer them in the same order and
                // chart the first by default.
                var buurten = Server.Store.WijkCijfers.Where(r => r.WijkId == w.wijkId && r.WijkBuurtCode.StartsWith("BU")).Select(r => r.WijkBuurtTitel).Distinct().ToList();
                var page = Render<MijnWijk>();
                page.WaitForAssertion(() => Assert.Equal(new[] { w.wijkNaam, buurten[0] }, page.FindAll(".e-chart table caption").Select(c => c.TextContent)), TimeSpan.FromSeconds(5));
                Assert.Equal(buurten, page.FindAll("input[name='selbuurt']").Select(i => i.GetAttribute("value")));
            }
        }

        [Fact]
        public void Mijn_wijk_of_a_wijk_whose_figures_lack_buurten_or_totals_still_charts()
        {
            var user = SignIn();
            // A wijk not asserted on elsewhere in this class, so removing its rows touches no
            // other test's expectations.
            lock (Server.Store.Lock) user.WijkId = "Loon";
            // Single throws unless exactly one wijk is named Loon, so a change in the seed data
            // shows up here first.
            var loon = Server.Store.Wijken.Single(w => w.wijkNaam == "Loon").wijkId;
            // A snapshot of every row, restored in the finally block because other tests on the
            // same server read these figures.
            var all = Server.Store.WijkCijfers.ToList();
            try
            {
                // No buurt rows: the wijk's chart, no buurt to choose.
                lock (Server.Store.Lock) Server.Store.WijkCijfers.RemoveAll(r => r.WijkId == loon && r.WijkBuurtCode.StartsWith("BU"));
                // With no "BU" rows the page charts only the wijk and offers no buurt radios.
                var cut = Render<MijnWijk>();
                cut.WaitForAssertion(() => Assert.Equal(new[] { "Loon" }, cut.FindAll(".e-chart table caption").Select(c => c.TextContent)), TimeSpan.FromSeconds(5));
                Assert.Empty(cut.FindAll("input[name='selbuurt']"));

                // No totals of the wijk: an empty wijk chart beside the first buurt's.
                lock (Server.Store.Lock)
                {
                    Server.Store.WijkCijfers.Clear();
                    // Rebuilds the list from the snapshot without the wijk-level ("WK") rows that
                    // have CijferCode "0.0.0", so the buurt rows come back but the wijk totals do
                    // not.
                    Server.Store.WijkCijfers.AddRange(all.Where(r => !(r.WijkId == loon && r.WijkBuurtCode.StartsWith("WK") && r.CijferCode == "0.0.0")));
                }
                cut = Render<MijnWijk>();
                cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".e-chart table").Count), TimeSpan.FromSeconds(5));
                // The wijk chart still renders as a table, only with no rows.
                Assert.Empty(cut.FindAll(".e-chart table")[0].QuerySelectorAll("tbody tr"));
            }
            finally
            {
                // Restores every row under the lock, even when an assertion above failed.
                lock (Server.Store.Lock)
                {
                    Server.Store.WijkCijfers.Clear();
                    Server.Store.WijkCijfers.AddRange(all);
                }
            }
        }

        [Fact]
        public void Guest_opening_the_portal_is_sent_to_sign_in()
        {
            var nav = Services.GetRequiredService<NavigationManager>();
            // The URI is set before App renders, so the router resolves the portal route on the
            // first render.
            nav.NavigateTo("mijnportaal");
            string target = null;
            // The sign-in page itself needs the browser's OIDC script, so the redirect is stopped here.
            using var handler = nav.RegisterLocationChangingHandler(ctx => { target = ctx.TargetLocation; ctx.PreventNavigation(); return ValueTask.CompletedTask; });

            Render<App>();

            // target stays null if no redirect was attempted, which also fails this assertion.
            Assert.EndsWith("authentication/login", target);
        }
    }

    /// <summary>The admin's info board, on a server of its own so that its store holds only these users.</summary>
    public class AdminInfoTests : ClientTest
    {
        public AdminInfoTests(ServerFactory server) : base(server) { }

        [Fact]
        public void Admin_sees_the_management_menu_and_counts_computed_from_the_store()
        {
            lock (Server.Store.Lock)
            {
                // Of the three users, two carry GeoLat and one has JoinedWA set; the info board
                // must show 2 and 1 from them.
                Server.Store.Users.Add(new ApplicationUser { Id = "a", WijkId = "Peelo", JoinedWA = true, GeoLat = "53.01" });
                Server.Store.Users.Add(new ApplicationUser { Id = "b", WijkId = "Peelo", JoinedWA = false, GeoLat = "53.01" });
                Server.Store.Users.Add(new ApplicationUser { Id = "c", WijkId = "Peelo", JoinedWA = false }); // street not found: no coordinates
            }
            Auth.SetAuthorized("admin@example.org");
            Auth.SetRoles("Admin");

            Assert.NotNull(Render<AABeheerMenu>().Find("a[href='/beheer/gebruikers']"));
            var info = Render<AABeheerInfo>();
            // The numbers are loaded over HTTP, so the ".col-4" texts are awaited, in order, for
            // up to five seconds.
            info.WaitForAssertion(() => Assert.Equal(new[] { "2", "1" }, info.FindAll(".col-4").Select(c => c.TextContent)), TimeSpan.FromSeconds(5));
        }
    }
}
