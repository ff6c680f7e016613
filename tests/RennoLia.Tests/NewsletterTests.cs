/*
 * Tests the admin newsletter pages: the list, the add and edit form, the preview with test
 * mailing, the send page and its map picker. The constructor signs every test in as Admin, and
 * Seed and SeedUser put newsletters and located users into the shared server store under its lock.
 * Each test drives the rendered components through their CSS classes and buttons. It then checks
 * three things: the markup, the toast messages from a separately rendered AAToast, and the server
 * store, which Eventually polls because saves travel over HTTP. Newsletters are removed during
 * some tests to reach the pages' error paths.
 */
using System.Globalization;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using RennoLia.Client.Pages.Beheer;
using RennoLia.Client.Shared;
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;
using RennoLia.Shared.Articles;

namespace RennoLia.Tests
{
    public class NewsletterTests : ClientTest
    {
        public NewsletterTests(ServerFactory server) : base(server)
        {
            // Set in the constructor, so every test in this class runs as an Admin without
            // repeating it.
            Auth.SetAuthorized("admin");
            Auth.SetRoles("Admin");
        }

        private Nieuwsbrief Seed(string subject, string articles = "", Nieuwsbrief.TargetTypes type = Nieuwsbrief.TargetTypes.Allemaal)
        {
            // The intro text embeds the subject, so the preview test can look for it; TargetData
            // starts empty.
            var nb = new Nieuwsbrief { NewsSubject = subject, NewsText = "<p>Intro van " + subject + "</p>", Articles = articles, TargetType = type, TargetData = "" };
            lock (Server.Store.Lock)
            {
                // The new Id is one above the highest stored Id, e.g. 8 when the highest is 7,
                // computed under the same lock as the Add so two seeds cannot take the same Id;
                // Max needs at least one newsletter already in the store.
                nb.Id = Server.Store.Nieuwsbrieven.Max(n => n.Id) + 1;
                Server.Store.Nieuwsbrieven.Add(nb);
            }
            return nb;
        }

        private ApplicationUser SeedUser(string email, string wijk, string street = "Dorpsstraat", string lat = "52.9", string lon = "6.4")
        {
            // NormalizedEmail is the upper-case form, and GeoLat and GeoLon are kept as strings;
            // the map tests pass their own coordinates to place users close together.
            var user = new ApplicationUser { Id = Guid.NewGuid().ToString(), NormalizedEmail = email.ToUpperInvariant(), WijkId = wijk, StreetName = street, HouseNumber = "1", PostCode = "9401 AA", City = "Assen", GeoLat = lat, GeoLon = lon };
            lock (Server.Store.Lock) Server.Store.Users.Add(user);
            return user;
        }

        [Fact]
        public void List_deletes_a_newsletter_after_confirmation()
        {
            var nb = Seed("Weg ermee");
            var cut = Render<Nieuwsbrieven>();

            // The :has selector picks the one row that links to this newsletter's edit page, so
            // other seeded newsletters cannot match.
            var row = cut.WaitForElement($"tr:has(a[href='/beheer/editnieuwsbrief/{nb.Id}'])");
            Assert.Contains("Weg ermee", row.TextContent);
            // The row's first button starts the delete, which only opens a confirmation modal.
            row.QuerySelector("button").Click();
            cut.WaitForAssertion(() => Assert.Contains("Weg ermee verwijderen?", cut.Find(".modal-body").TextContent));
            cut.Find(".modal-footer .btn-danger").Click();

            cut.WaitForAssertion(() => Assert.DoesNotContain("Weg ermee", cut.Find("tbody").TextContent));
            // The store is checked as well, so hiding the row without deleting it on the server
            // fails the test.
            Assert.DoesNotContain(Server.Store.Nieuwsbrieven, n => n.Id == nb.Id);
        }

        [Fact]
        public void Add_saves_target_subject_intro_and_articles()
        {
            var art = SeedArticle("Fietsendiefstal");
            var nav = Services.GetRequiredService<NavigationManager>();
            var cut = Render<NieuwsbriefAdd>();

            // The second dropdown is the article picker; the click is retried until the articles
            // have loaded.
            cut.WaitForAssertion(() => cut.FindAll(".e-ddl > button")[1].Click());
            cut.WaitForAssertion(() => cut.FindAll(".e-ddl li").Single(li => li.TextContent == "Fietsendiefstal").Click());
            // The first dropdown is the target type.
            cut.Find(".e-ddl > button").Click();
            cut.FindAll(".e-ddl li").Single(li => li.TextContent == "Wijk").Click();
            cut.Find("input.e-input").Change("Nieuw onderwerp");
            cut.Find("textarea.e-rte-content").Change("<p>Beste buren</p>");
            cut.Find("form").Submit();

            // Submitting posts over HTTP, so the store is polled until the new subject appears.
            Eventually(() => Assert.Contains(Server.Store.Nieuwsbrieven, n => n.NewsSubject == "Nieuw onderwerp"));
            var saved = Server.Store.Nieuwsbrieven.Single(n => n.NewsSubject == "Nieuw onderwerp");
            // One chosen article is stored as its Id alone in the Articles string.
            Assert.Equal((Nieuwsbrief.TargetTypes.Wijk, "<p>Beste buren</p>", art.Id.ToString()), (saved.TargetType, saved.NewsText, saved.Articles));
            cut.WaitForAssertion(() => Assert.EndsWith("/beheer/nieuwsbrief", nav.Uri));
        }

        [Fact]
        public void Edit_loads_the_newsletter_and_puts_the_change()
        {
            var a1 = SeedArticle("Eerste");
            var a2 = SeedArticle("Tweede");
            // Articles are stored as a comma-separated list of Ids, in the order they were chosen.
            var nb = Seed("Oud onderwerp", a1.Id + "," + a2.Id, Nieuwsbrief.TargetTypes.gebruiker);
            // Set on the stored instance, so the edit page loads these values and the check after
            // saving can tell whether the PUT kept them.
            nb.DateCreated = new DateTime(2026, 3, 1, 10, 0, 0);
            nb.Log = "01-03-2026 10:00 Nieuwsbrief aangemaakt\n02-03-2026 11:00 testmailing aan test@example.org";
            // Passing nbID turns the add page into the edit page for that newsletter.
            var cut = Render<NieuwsbriefAdd>(p => p.Add(c => c.nbID, nb.Id));

            cut.WaitForAssertion(() => Assert.Equal("Oud onderwerp", cut.Find("input.e-input").GetAttribute("value")));
            // The first four dropdown buttons show the target type, the two stored articles in
            // order and one empty picker for a further article.
            Assert.Equal(new[] { "gebruiker", "Eerste", "Tweede", "Artikel selecteren..." }, cut.FindAll(".e-ddl > button").Take(4).Select(b => b.TextContent));
            cut.Find("input.e-input").Change("Nieuw onderwerp 2");
            cut.Find("form").Submit();

            Eventually(() => Assert.Equal("Nieuw onderwerp 2", Server.Store.Nieuwsbrieven.Single(n => n.Id == nb.Id).NewsSubject));
            var saved = Server.Store.Nieuwsbrieven.Single(n => n.Id == nb.Id);
            // The edit must change only the subject; the articles, creation time and log come back
            // unchanged.
            Assert.Equal((a1.Id + "," + a2.Id, nb.DateCreated, nb.Log), (saved.Articles, saved.DateCreated, saved.Log));
        }

        [Fact]
        public void Edit_of_a_newsletter_deleted_meanwhile_says_it_was_not_saved_and_stays()
        {
            var nb = Seed("Verdwenen");
            var nav = Services.GetRequiredService<NavigationManager>();
            // The toast is rendered as its own component, because the pages report results through
            // it and not in their own markup.
            var toast = Render<AAToast>();
            var cut = Render<NieuwsbriefAdd>(p => p.Add(c => c.nbID, nb.Id));

            cut.WaitForAssertion(() => Assert.Equal("Verdwenen", cut.Find("input.e-input").GetAttribute("value")));
            // Removed after the form has loaded, so the save goes to a newsletter that no longer
            // exists.
            lock (Server.Store.Lock) Server.Store.Nieuwsbrieven.Remove(nb);
            cut.Find("input.e-input").Change("Verdwenen 2");
            cut.Find("form").Submit();

            toast.WaitForAssertion(() => Assert.Contains("Fout opgetreden bij het opslaan van de nieuwsbrief!", toast.Markup));
            // A failed save shows the error toast, keeps the page instead of returning to the list
            // and keeps the typed subject.
            Assert.DoesNotContain("/beheer/nieuwsbrief", nav.Uri);
            Assert.Equal("Verdwenen 2", cut.Find("input.e-input").GetAttribute("value"));
        }

        [Fact]
        public void Preview_shows_the_mail_and_sends_a_test_only_to_an_address()
        {
            var art = SeedArticle("Buurtpreventie");
            var nb = Seed("Voorjaar", art.Id.ToString());
            var toast = Render<AAToast>();
            var cut = Render<NieuwsbriefPreview>(p => p.Add(c => c.nbID, nb.Id));

            cut.WaitForAssertion(() => Assert.Contains("Buurtpreventie", cut.Find(".nieuwsbrief-preview").TextContent));
            Assert.Contains("Intro van Voorjaar", cut.Find(".nieuwsbrief-preview").TextContent);

            // With no address entered, the test mail is not sent and the toast says so.
            cut.Find("button.btn-info").Click();
            toast.WaitForAssertion(() => Assert.Contains("Preview niet verzonden!", toast.Markup));

            cut.Find("input[type=email]").Input("test@example.org");
            cut.Find("button.btn-info").Click();
            toast.WaitForAssertion(() => Assert.Contains("Preview verzonden", toast.Markup));
            // A sent test mail appends a "testmailing aan" line with the address to the
            // newsletter's Log on the server.
            Eventually(() => Assert.Contains("testmailing aan test@example.org", Server.Store.Nieuwsbrieven.Single(n => n.Id == nb.Id).Log));
        }

        [Fact]
        public void Preview_of_a_deleted_newsletter_says_it_cannot_be_loaded_or_sent()
        {
            var nb = Seed("Al weg");
            // Removed before the page renders, so the initial load already fails.
            lock (Server.Store.Lock) Server.Store.Nieuwsbrieven.Remove(nb);
            var toast = Render<AAToast>();
            var cut = Render<NieuwsbriefPreview>(p => p.Add(c => c.nbID, nb.Id));

            toast.WaitForAssertion(() => Assert.Contains("Fout opgetreden bij het laden van de nieuwsbrief!", toast.Markup));
            // InvokeAsync runs the event on the renderer's dispatcher; the returned task is not
            // awaited, and the toast assertion below waits for the outcome.
            cut.InvokeAsync(() => cut.Find("input[type=email]").Input("test@example.org"));
            cut.InvokeAsync(() => cut.Find("button.btn-info").Click());
            toast.WaitForAssertion(() => Assert.Contains("Fout opgetreden bij het verzenden van de testmailing!", toast.Markup));
            Assert.DoesNotContain("Preview verzonden", toast.Markup);
        }

        [Fact]
        public async Task Send_to_chosen_buurten_counts_each_wijk_user_once_and_logs_the_mailing()
        {
            // Two users in Marsdijk and one in Peelo: only the Marsdijk pair belongs to the
            // buurten chosen below.
            SeedUser("anna@example.org", "Marsdijk");
            SeedUser("bert@example.org", "Marsdijk");
            SeedUser("carla@example.org", "Peelo");
            var nb = Seed("Naar Marsdijk", type: Nieuwsbrief.TargetTypes.Wijk);
            var toast = Render<AAToast>();
            var cut = Render<NieuwsbriefSend>(p => p.Add(c => c.nbID, nb.Id));

            // The page loads its newsletter, wijken and log side by side: find and fire in one go.
            cut.WaitForElement(".e-multiselect button");
            cut.InvokeAsync(() => cut.Find(".e-multiselect button").Click());
            // Waits for both side-by-side loads: the buurt list must contain Marsdijk-Noord and
            // the component must hold the seeded newsletter.
            cut.WaitForState(() => cut.FindAll(".e-multiselect li.e-list-item").Any(li => li.TextContent.Trim() == "Marsdijk-Noord") && cut.Instance.nb.Id == nb.Id);
            foreach (var buurt in new[] { "Marsdijk-Noord", "Marsdijk-Zuid" })
                cut.InvokeAsync(() => cut.FindAll(".e-multiselect li.e-list-item").Single(li => li.TextContent.Trim() == buurt).QuerySelector("input").Change(true));
            // Clicking the button again closes the dropdown before going on.
            cut.InvokeAsync(() => cut.Find(".e-multiselect button").Click());
            cut.InvokeAsync(() => cut.FindAll("button").Single(b => b.TextContent == "Doorgaan").Click());
            cut.WaitForAssertion(() => Assert.Contains("Nieuwsbrief 'Naar Marsdijk' aan '2' gebruikers versturen?", cut.Markup));

            // Closing the summary and going on again finds the same users.
            cut.InvokeAsync(() => cut.Find(".e-dialog").QuerySelectorAll("button").Single(b => b.TextContent == "Annuleren").Click());
            // Awaited, so SummaryText is read only after the handler has recomputed it.
            await cut.InvokeAsync(() => cut.FindAll("button").Single(b => b.TextContent == "Doorgaan").ClickAsync(new()));
            // A second pass gives 2 again, so recomputing does not add to the users found the
            // first time.
            Assert.Equal("Nieuwsbrief 'Naar Marsdijk' aan '2' gebruikers versturen?", cut.Instance.SummaryText);

            cut.FindAll("button").Single(b => b.TextContent == "Verzenden").Click();
            toast.WaitForAssertion(() => Assert.Contains("Nieuwsbrief verzonden", toast.Markup));
            // Refresh reloads the log, which then lists the count and the addresses sent to.
            cut.FindAll("button").Single(b => b.TextContent == "Refresh").Click();
            cut.WaitForAssertion(() => Assert.Contains("verzonden aan 2 gebruikers: anna@example.org, bert@example.org", cut.Markup));
        }

        [Fact]
        public void Send_to_everyone_counts_every_user_and_logs_the_mailing()
        {
            SeedUser("fenna@example.org", "Pittelo");
            SeedUser("gijs@example.org", "Loon");
            // Read after seeding, so the expected count includes these two users and everyone
            // other tests added to this server's store.
            var all = Server.Store.Users.Count;
            var nb = Seed("Aan iedereen");
            var toast = Render<AAToast>();
            var cut = Render<NieuwsbriefSend>(p => p.Add(c => c.nbID, nb.Id));

            // The "Doorgaan" click is only useful once the component holds the seeded newsletter.
            cut.WaitForState(() => cut.Instance.nb.Id == nb.Id);
            cut.InvokeAsync(() => cut.FindAll("button").Single(b => b.TextContent == "Doorgaan").Click());
            cut.WaitForAssertion(() => Assert.Contains($"Nieuwsbrief 'Aan iedereen' aan '{all}' gebruikers versturen?", cut.Markup));

            cut.FindAll("button").Single(b => b.TextContent == "Verzenden").Click();
            toast.WaitForAssertion(() => Assert.Contains("Nieuwsbrief verzonden", toast.Markup));
            Eventually(() => Assert.Contains($"verzonden aan {all} gebruikers", Server.Store.Nieuwsbrieven.Single(n => n.Id == nb.Id).Log));
        }
    
        [Fact]
        public void Send_to_users_picked_on_the_map_around_a_searched_address()
        {
            // The two users are 0.0002 degrees of latitude apart, about 22 m, so both fall inside
            // the default 100 m radius around the searched street.
            SeedUser("dirk@example.org", "Loon", "Proefweg", "53.05", "6.6");
            SeedUser("eva@example.org", "Loon", "Proefweg", "53.0502", "6.6");
            var nb = Seed("Rond de Proefweg", type: Nieuwsbrief.TargetTypes.gebruiker);
            // en-US makes the centre print with decimal points, as the "Centre:" assertion below
            // expects.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            // The query string gives the map its starting centre.
            Services.GetRequiredService<NavigationManager>().NavigateTo($"/beheer/nieuwsbriefverzenden/{nb.Id}?DefaultLat=53.05&DefaultLon=6.6");
            var toast = Render<AAToast>();
            var cut = Render<NieuwsbriefSend>(p => p.Add(c => c.nbID, nb.Id));

            // The info button opens the map picker on the send page.
            cut.WaitForElement("button.btn-info").Click();
            cut.WaitForAssertion(() => Assert.Equal("Centre: 53.05, 6.6", cut.Find(".e-maps-centre").TextContent));
            cut.WaitForElement(".e-autocomplete input").Input("Proefweg");
            cut.WaitForAssertion(() => cut.Find(".e-autocomplete li").Click());
            // A double click on the map picks the point and searches around it with the current
            // radius.
            cut.WaitForElement(".e-maps").DoubleClick();
            cut.WaitForAssertion(() => Assert.Contains("2 Assen-Alert! deelnemers binnen een straal van 100m gevonden!", cut.Markup));
            // The button text carries the number of addresses found, here 2.
            cut.FindAll("button").Single(b => b.TextContent == "Doorgaan met 2 adressen").Click();
            cut.WaitForAssertion(() => cut.FindAll("button").Single(b => b.TextContent == "Doorgaan").Click());
            cut.WaitForAssertion(() => Assert.Contains("Nieuwsbrief 'Rond de Proefweg' aan '2' gebruikers versturen?", cut.Markup));

            cut.FindAll("button").Single(b => b.TextContent == "Verzenden").Click();
            toast.WaitForAssertion(() => Assert.Contains("Nieuwsbrief verzonden", toast.Markup));
            // The picked users' addresses are stored in TargetData, in this order.
            Eventually(() => Assert.Contains("dirk@example.org, eva@example.org", Server.Store.Nieuwsbrieven.Single(n => n.Id == nb.Id).TargetData));
        }

        [Fact]
        public void Map_picker_zoom_in_a_dutch_browser_closing_before_a_lookup_a_cleared_radius_and_a_pick_that_finds_no_one()
        {
            // Opened on its own, before any address lookup, Doorgaan closes the picker.
            bool? visible = null;
            // Rendered on its own and visible, with MeVisibleChanged recording the value the
            // picker reports back.
            var picker = Render<AAMapViewer2>(p => p.Add(m => m.MeVisible, true).Add(m => m.MeVisibleChanged, v => visible = v));
            picker.FindAll("button").Single(b => b.TextContent == "Doorgaan").Click();
            picker.WaitForAssertion(() => Assert.False(visible));

            // The users are at latitudes 53.1 and 53.1002, 0.003 and 0.0028 degrees below the
            // centre given in the query, about 330 m and 310 m away.
            SeedUser("hanna@example.org", "Loon", "Bosweg", "53.1", "6.7");
            SeedUser("ids@example.org", "Loon", "Bosweg", "53.1002", "6.7");
            var nb = Seed("Rond de Bosweg", type: Nieuwsbrief.TargetTypes.gebruiker);
            // nl-NL uses a decimal comma, so the zoom of 13.5 from the query must still parse and
            // show as "13.5".
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("nl-NL");
            Services.GetRequiredService<NavigationManager>().NavigateTo($"/beheer/nieuwsbriefverzenden/{nb.Id}?DefaultLat=53.103&DefaultLon=6.7&ZoomFactor=13.5");
            var cut = Render<NieuwsbriefSend>(p => p.Add(c => c.nbID, nb.Id));

            cut.WaitForElement("button.btn-info").Click();
            cut.WaitForAssertion(() => Assert.Equal("Zoom: 13.5", cut.Find(".e-maps-zoom").TextContent));
            // The radius is set to 500 and then cleared; the assertion below expects the search to
            // use the last valid 500 m.
            cut.WaitForElement("input.e-numerictextbox").Change("500");
            cut.Find("input.e-numerictextbox").Change("");
            cut.Find(".e-maps").DoubleClick();
            // At 500 m both users, about 310 m and 330 m away, are found.
            cut.WaitForAssertion(() => Assert.Contains("2 Assen-Alert! deelnemers binnen een straal van 500m gevonden!", cut.Markup));

            // A second pick that finds no one leaves nobody to send to.
            cut.Find("input.e-numerictextbox").Change("100");
            cut.Find(".e-maps").DoubleClick();
            cut.WaitForAssertion(() => Assert.Contains("Geen Assen-Alert! deelnemers binnen een straal van 100m gevonden!", cut.Markup));
            cut.Find(".container-fluid button.btn-border").Click();
            cut.WaitForAssertion(() => cut.FindAll("button").Single(b => b.TextContent == "Doorgaan").Click());
            // With nobody picked, going on shows the no-users message instead of a send summary.
            cut.WaitForAssertion(() => Assert.Contains("Geen gebruikers voor de geselecteerde doelgroep gevonden.", cut.Markup));
        }
    }
}
