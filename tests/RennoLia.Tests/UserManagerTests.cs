/*
 * Exercises the participant manager, the alert-group and address-mapping admin pages and the map
 * viewer as rendered bUnit components against the server's in-memory store. Each test seeds or
 * reads Server.Store (writing only under Server.Store.Lock), renders a page, and drives it through
 * the Row, Button, In and Search helpers. Because loading and saving finish asynchronously, every
 * UI check is retried through WaitForAssertion for up to Wait, and store checks use Eventually.
 * Tests that add many rows remove them in finally, so those rows do not stay in the store
 * afterwards.
 */
using System.Globalization;
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using RennoLia.Client.Pages.Beheer;
using RennoLia.Client.Shared;
using RennoLia.Server;
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;

namespace RennoLia.Tests
{
    /// <summary>The participant manager, the alert groups, the address mappings and the map, as an Admin.</summary>
    public class UserManagerTests : ClientTest
    {
        /// <summary>
        /// Every test in the class renders as this authorized user with the Admin role, set before
        /// any component is rendered.
        /// </summary>
        public UserManagerTests(ServerFactory server) : base(server)
        {
            Auth.SetAuthorized("Ad Min");
            Auth.SetRoles("Admin");
        }

        /// <summary>
        /// Upper bound for each WaitForAssertion: the assertion is re-run after renders until it
        /// passes or ten seconds have elapsed.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private ApplicationUser Seed(string first, string last)
        {
            var user = new ApplicationUser
            {
                Id = Guid.NewGuid().ToString(), FirstName = first, LastName = last, NormalizedEmail = (first + "@EXAMPLE.ORG").ToUpperInvariant(),
                AlertGroepId = "1", StreetName = "Brink", HouseNumber = "4", PostCode = "9401 HS", City = "Assen", WijkId = "Centrum", GeoLat = "52.9936", GeoLon = "6.5614",
            };
            // Users and Roles change together under the store lock, as every store write in these
            // tests does.
            lock (Server.Store.Lock) { Server.Store.Users.Add(user); Server.Store.Roles[user.Id] = new() { "User" }; }
            return user;
        }

        /// <summary>
        /// Single throws when no row or more than one row contains the text, so inside
        /// WaitForAssertion this waits until exactly one matching row exists.
        /// </summary>
        private static IElement Row(IRenderedComponent<IComponent> cut, string text) => cut.Find("tbody").Children.Single(tr => tr.TextContent.Contains(text));
        /// <summary>
        /// Matches on exact trimmed text or on an inner element whose class is exactly "fa " plus
        /// the icon, so "fa-user" finds markup containing "fa fa-user". The match must be unique
        /// across the whole component.
        /// </summary>
        private static IElement Button(IRenderedComponent<IComponent> cut, string textOrIcon) =>
            cut.FindAll("button").Single(b => b.TextContent.Trim() == textOrIcon || b.InnerHtml.Contains("\"fa " + textOrIcon + "\""));
        /// <summary>
        /// Looks only at buttons and links inside the given element and needs one exact, trimmed
        /// text match, so a label used in every row stays unambiguous.
        /// </summary>
        private static IElement In(IElement scope, string selectorOrText) =>
            scope.QuerySelectorAll("button, a").Single(b => b.TextContent.Trim() == selectorOrText);

        /// <summary>
        /// Fills the search box, whose placeholder starts with "Zoeken", and then sends Enter,
        /// which is what these tests wait on before checking the filtered rows.
        /// </summary>
        private static void Search(IRenderedComponent<IComponent> cut, string text)
        {
            var box = cut.Find("input[placeholder^='Zoeken']");
            box.Input(text);
            box.KeyDown(new KeyboardEventArgs { Key = "Enter" });
        }

        [Fact]
        public void Admin_finds_ticks_filters_changes_roles_asks_a_check_and_deletes_a_user()
        {
            var user = Seed("Greet", "Zoekmij");
            IRenderedComponent<IComponent> cut = Render<Usermanager>();
            cut.WaitForAssertion(() => Row(cut, "Zoekmij"), Wait);

            Search(cut, "zoekmij");
            // The lower-case query still returns the "Zoekmij" row. Cell index 1 holds the last
            // name, and Single requires the search to have left exactly one row.
            cut.WaitForAssertion(() => Assert.Equal("Zoekmij", cut.Find("tbody").Children.Single().Children[1].TextContent), Wait);
            // The centred checkbox in the row sets JoinedWA on the stored user, and the store is
            // polled until the change lands.
            cut.Find("tbody td[align=center] input").Click();
            Eventually(() => Assert.True(Server.Store.FindUserById(user.Id).JoinedWA));
            cut.FindAll("input[type=checkbox]")[0].Click();
            cut.WaitForAssertion(() => Assert.DoesNotContain("Zoekmij", cut.Find("tbody").TextContent), Wait);
            cut.FindAll("input[type=checkbox]")[0].Click();

            cut.WaitForAssertion(() => Row(cut, "Zoekmij"), Wait);
            In(Row(cut, "Zoekmij"), "Details").Click();
            cut.WaitForAssertion(() => Assert.Contains("Coordinator", cut.Find("#userdetailsModal .e-listview").TextContent), Wait);
            // Ticking Coordinator in the details modal and then closing it saves the role, added
            // to the User role that Seed gave.
            cut.FindAll("#userdetailsModal li").Single(li => li.TextContent == "Coordinator").QuerySelector("input").Change(true);
            Button(cut, "Sluiten").Click();
            Eventually(() => Assert.Equal(new[] { "Coordinator", "User" }, Server.Store.RolesOf(user.Id).OrderBy(r => r)));

            // The check-request dialog greets the user by first name. Sending it shows the
            // normalized email and stores exactly one note for the user, who had no notes before.
            Button(cut, "Gegevens controle verzoek versturen").Click();
            cut.WaitForAssertion(() => Assert.Contains("Beste Greet", cut.Find(".e-dialog").TextContent), Wait);
            Button(cut, "Verzoek versturen").Click();
            cut.WaitForAssertion(() => Assert.Contains("Controleverzoek verstuurd aan GREET@EXAMPLE.ORG", cut.Markup), Wait);
            Assert.Single(Server.Store.Notes[user.Id]);

            // The click is retried until the row and its delete link can be found again after the
            // toast render.
            cut.WaitForAssertion(() => In(Row(cut, "Zoekmij"), "Verwijderen").Click(), Wait);
            Button(cut, "Gebruiker verwijderen").Click();
            Eventually(() => Assert.Null(Server.Store.FindUserById(user.Id)));
        }

        [Fact]
        public void Delete_dialog_shows_the_notes_of_the_user_to_delete()
        {
            // Both users get a note, so the check below tells whose notes the delete dialog loads.
            var a = Seed("Anna", "Aantekening");
            var b = Seed("Bob", "Blanco");
            lock (Server.Store.Lock) { Server.Store.Notes[a.Id] = new() { "Notitie van Anna" }; Server.Store.Notes[b.Id] = new() { "Notitie van Bob" }; }
            IRenderedComponent<IComponent> cut = Render<Usermanager>();
            cut.WaitForAssertion(() => In(Row(cut, "Aantekening"), "Details").Click(), Wait);
            cut.WaitForAssertion(() => Assert.Contains("Notitie van Anna", cut.Find("#userdetailsModal").TextContent), Wait);
            // The details modal is still showing Anna's note when Bob's delete is opened, so the
            // last cell must switch to Bob's note.
            In(Row(cut, "Blanco"), "Verwijderen").Click();
            cut.WaitForAssertion(() => Assert.Equal("Notitie van Bob", cut.Find("#deluserModal tr:last-child td").TextContent), Wait);
        }

        [Fact]
        public void Map_of_a_user_is_centred_on_the_user_in_an_english_browser()
        {
            // Under en-US the seeded coordinates are expected with a dot decimal and a comma-space
            // separator.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Seed("Kees", "Middelpunt");
            IRenderedComponent<IComponent> cut = Render<Usermanager>();
            cut.WaitForAssertion(() => In(Row(cut, "Middelpunt"), "Kaart").Click(), Wait);
            cut.WaitForAssertion(() => Assert.Equal("Centre: 52.9936, 6.5614", cut.Find(".e-dialog .e-maps-centre").TextContent), Wait);
        }

        [Fact]
        public void Added_user_is_listed_a_second_with_that_email_is_refused_and_an_unknown_name_finds_nobody()
        {
            IRenderedComponent<IComponent> cut = Render<Usermanager>();
            cut.WaitForAssertion(() => cut.Find("tbody"), Wait);
            // Opens the add dialog with the fa-user button and fills the first input as first name
            // and the third as email before submitting.
            void Add(string first, string email)
            {
                cut.WaitForAssertion(() => Button(cut, "fa-user").Click(), Wait);
                cut.FindAll(".e-dialog input")[0].Change(first);
                cut.FindAll(".e-dialog input")[2].Change(email);
                Button(cut, "Gebruiker toevoegen").Click();
            }

            Add("Nieuwe", "nieuw@example.org");
            // The new row shows the email in its upper-cased form.
            cut.WaitForAssertion(() => Row(cut, "NIEUW@EXAMPLE.ORG"), Wait);
            // Differs from the first email only in case and a trailing space, yet it is refused.
            // The store still holds one user with that normalized email.
            Add("Dubbel", "Nieuw@Example.org ");
            cut.WaitForAssertion(() => Assert.Equal("Er is al een gebruiker met dit e-mailadres.", cut.Find(".e-dialog label").TextContent), Wait);
            Assert.Single(Server.Store.Users, u => u.NormalizedEmail == "NIEUW@EXAMPLE.ORG");

            Search(cut, "Niemandhier");
            // A name that matches no user leaves the table body with no rows at all.
            cut.WaitForAssertion(() => Assert.Empty(cut.Find("tbody").Children), Wait);
        }

        [Fact]
        public void Admin_adds_edits_filters_and_deletes_an_alert_group()
        {
            IRenderedComponent<IComponent> cut = Render<AlertGroepenBeheer>();
            // Pittelo is already in the store before the test seeds anything, so its row shows
            // that the list has loaded.
            cut.WaitForAssertion(() => Row(cut, "Pittelo"), Wait);

            Button(cut, "fa-plus").Click();
            cut.WaitForElement(".e-dialog input.e-input").Change("Loon Zuid");
            // The polygon is typed as lat,lon pairs separated by spaces.
            cut.Find(".e-dialog textarea").Change("53.01,6.55 53.01,6.57 53.00,6.57");
            cut.Find(".e-dialog form").Submit();
            // The dialog closing is taken as the sign that the save succeeded.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")), Wait);
            cut.WaitForAssertion(() => In(Row(cut, "Loon Zuid"), "Bewerken").Click(), Wait);
            cut.WaitForElement(".e-dialog input.e-input").Change("Loon Noord");
            cut.Find(".e-dialog form").Submit();
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")), Wait);
            cut.WaitForAssertion(() => Row(cut, "Loon Noord"), Wait);
            // The id is taken while the group still exists, so after the delete the store can be
            // checked by id.
            var id = Server.Store.AlertGroepen.Single(g => g.GroepNaam == "Loon Noord").GroepId;

            var filter = cut.Find("input[placeholder^='Search group']");
            filter.Input("loon");
            // This filter reacts to KeyUp rather than Enter, and "loon" matches the renamed group
            // regardless of case.
            filter.KeyUp(new KeyboardEventArgs());
            cut.WaitForAssertion(() => Assert.Single(cut.Find("tbody").Children), Wait);

            In(Row(cut, "Loon Noord"), "Verwijderen").Click();
            cut.WaitForAssertion(() => Assert.Contains("Loon Noord verwijderen?", cut.Find("#deleteAgModal").TextContent), Wait);
            cut.Find("#deleteAgModal .btn-danger").Click();
            cut.WaitForAssertion(() => Assert.DoesNotContain("Loon Noord", cut.Find("tbody").TextContent), Wait);
            Assert.DoesNotContain(Server.Store.AlertGroepen, g => g.GroepId == id);
        }

        [Fact]
        public void Alert_group_that_mappings_use_is_kept_with_an_error()
        {
            // The toast component is rendered first so that it is present to show the delete
            // error.
            var toast = Render<AAToast>();
            IRenderedComponent<IComponent> cut = Render<AlertGroepenBeheer>();
            cut.WaitForAssertion(() => In(Row(cut, "Pittelo"), "Verwijderen").Click(), Wait);
            cut.Find("#deleteAgModal .btn-danger").Click();
            toast.WaitForAssertion(() => Assert.Contains("Fout bij verwijderen", toast.Markup), Wait);
            Assert.Contains(Server.Store.AlertGroepen, g => g.GroepNaam == "Pittelo");
        }

        [Fact]
        public void Alert_groups_show_twenty_rows_and_a_filter_all_its_hits()
        {
            // Twenty-one groups on top of the existing ones. Ids are assigned one by one, each
            // before its Add, inside the lock.
            var seeded = Enumerable.Range(1, 21).Select(i => new AlertGroepen { GroepNaam = "Telgroep " + i }).ToList();
            lock (Server.Store.Lock)
                foreach (var g in seeded) { g.GroepId = Store.NextId(Server.Store.AlertGroepen, x => x.GroepId); Server.Store.AlertGroepen.Add(g); }
            try
            {
                IRenderedComponent<IComponent> cut = Render<AlertGroepenBeheer>();
                cut.WaitForAssertion(() => Row(cut, "Pittelo"), Wait);
                // The unfiltered list shows a page of twenty rows, while the filter below must
                // show all twenty-one "Telgroep" hits.
                Assert.Equal(20, cut.Find("tbody").Children.Length);
                var filter = cut.Find("input[placeholder^='Search group']");
                filter.Input("telgroep");
                filter.KeyUp(new KeyboardEventArgs());
                cut.WaitForAssertion(() => Assert.Equal(21, cut.Find("tbody").Children.Length), Wait);
            }
            finally
            {
                // Removes exactly the seeded objects, leaving the groups that were there before.
                lock (Server.Store.Lock) Server.Store.AlertGroepen.RemoveAll(seeded.Contains);
            }
        }

        [Fact]
        public void Cancelled_alert_group_edit_leaves_the_group_as_it_was()
        {
            IRenderedComponent<IComponent> cut = Render<AlertGroepenBeheer>();
            cut.WaitForAssertion(() => In(Row(cut, "Marsdijk Noord"), "Bewerken").Click(), Wait);
            cut.WaitForElement(".e-dialog input.e-input").Change("Nooit Noord");
            // Closing with the dialog's close icon must discard the typed name, both in the row
            // and in the store data it shows.
            cut.Find(".e-dialog .e-dlg-closeicon-btn").Click();
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")), Wait);
            Assert.DoesNotContain("Nooit Noord", cut.Find("tbody").TextContent);
        }

        [Fact]
        public void Admin_adds_edits_filters_and_deletes_an_address_mapping_shown_with_its_names()
        {
            IRenderedComponent<IComponent> cut = Render<GroupMapbeheer>();
            cut.WaitForAssertion(() => Row(cut, "Kerkstraat"), Wait);

            Button(cut, "fa-plus").Click();
            cut.WaitForAssertion(() => cut.Find(".e-dialog textarea").Change("Larikslaan"), Wait);
            cut.Find(".e-dialog form").Submit();
            // With only a street entered, submitting shows two validation messages, one each for
            // wijk and alert group, and stores nothing.
            Assert.Equal(2, cut.FindAll(".e-dialog .validation-message").Count);
            Assert.DoesNotContain(Server.Store.AddressMappings, m => m.StraatNaam == "Larikslaan");
            cut.Find(".e-dialog #Wijk").Change("5");
            cut.Find(".e-dialog #AlertGroup").Change("3");
            cut.Find(".e-dialog form").Submit();
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")), Wait);
            // The first two cells show the wijk and group names, not their ids: wijk 5 and group 3
            // render as "Lariks" and "Pittelo".
            cut.WaitForAssertion(() => Assert.Equal("LariksPittelo", string.Concat(Row(cut, "Larikslaan").Children.Take(2).Select(td => td.TextContent))), Wait);
            In(Row(cut, "Larikslaan"), "Bewerken").Click();
            // Streets are entered one per line, so the edit adds Eikenlaan to the same mapping.
            cut.Find(".e-dialog textarea").Change("Larikslaan\nEikenlaan");
            cut.Find(".e-dialog form").Submit();
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")), Wait);
            cut.WaitForAssertion(() => Row(cut, "Eikenlaan"), Wait);

            var filter = cut.Find("input[placeholder=Straatnaam]");
            filter.Input("eikenl");
            filter.KeyUp(new KeyboardEventArgs());
            cut.WaitForAssertion(() => Assert.Single(cut.Find("tbody").Children), Wait);

            In(Row(cut, "Eikenlaan"), "Verwijderen").Click();
            cut.Find("#deleteArtModal .btn-danger").Click();
            cut.WaitForAssertion(() => Assert.DoesNotContain("Eikenlaan", cut.Find("tbody").TextContent), Wait);
            // Contains rather than equality, so the check holds however the edited mapping stores
            // its two street lines.
            Assert.DoesNotContain(Server.Store.AddressMappings, m => m.StraatNaam.Contains("Eikenlaan"));
        }

        [Fact]
        public void Address_mappings_show_twenty_rows_a_filter_all_its_hits_and_leave_an_unknown_wijk_or_group_empty()
        {
            // Wijk 99 and group 99 match no known wijk or group, so both name cells must render
            // empty.
            var seeded = new List<AddressMappings> { new() { WijkId = 99, AlertGroepId = 99, StraatNaam = "Spookstraat" } };
            // Twenty more mappings push the list past one page of twenty rows.
            seeded.AddRange(Enumerable.Range(1, 20).Select(i => new AddressMappings { WijkId = 1, AlertGroepId = 1, StraatNaam = "Telstraat " + i }));
            lock (Server.Store.Lock)
                foreach (var m in seeded) { m.MappingId = Store.NextId(Server.Store.AddressMappings, x => x.MappingId); Server.Store.AddressMappings.Add(m); }
            try
            {
                IRenderedComponent<IComponent> cut = Render<GroupMapbeheer>();
                cut.WaitForAssertion(() => Row(cut, "Spookstraat"), Wait);
                Assert.Equal("", string.Concat(Row(cut, "Spookstraat").Children.Take(2).Select(td => td.TextContent)));
                Assert.Equal(20, cut.Find("tbody").Children.Length);
                var filter = cut.Find("input[placeholder=Straatnaam]");
                filter.Input("straat");
                filter.KeyUp(new KeyboardEventArgs());
                // The expected count comes from the store itself, so mappings that already existed
                // and match "straat" case-insensitively, such as Kerkstraat, are counted too.
                var hits = Server.Store.AddressMappings.Count(m => m.StraatNaam.Contains("straat", StringComparison.OrdinalIgnoreCase));
                cut.WaitForAssertion(() => Assert.Equal(hits, cut.Find("tbody").Children.Length), Wait);
            }
            finally
            {
                lock (Server.Store.Lock) Server.Store.AddressMappings.RemoveAll(seeded.Contains);
            }
        }

        [Fact]
        public void Cancelled_address_mapping_edit_leaves_the_mapping_as_it_was()
        {
            var mapping = new AddressMappings { WijkId = 3, AlertGroepId = 3, StraatNaam = "Annuleerlaan" };
            // The id is assigned inside the lock before the Add, as in the other seeds.
            lock (Server.Store.Lock) { mapping.MappingId = Store.NextId(Server.Store.AddressMappings, x => x.MappingId); Server.Store.AddressMappings.Add(mapping); }
            IRenderedComponent<IComponent> cut = Render<GroupMapbeheer>();
            cut.WaitForAssertion(() => In(Row(cut, "Annuleerlaan"), "Bewerken").Click(), Wait);
            cut.Find(".e-dialog textarea").Change("Annuleerlaan\nNooitlaan");
            // Cancel is found inside the dialog, so a same-named control elsewhere on the page
            // cannot match.
            In(cut.Find(".e-dialog"), "Annuleren").Click();
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")), Wait);
            Assert.DoesNotContain("Nooitlaan", cut.Find("tbody").TextContent);
            // The stored street name is unchanged, not just the rendered row.
            Assert.Equal("Annuleerlaan", Server.Store.AddressMappings.Single(m => m.MappingId == mapping.MappingId).StraatNaam);
        }

        [Fact]
        public void Map_shows_the_groups_the_link_centre_markers_of_a_wijk_and_a_found_address()
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var user = Seed("Marja", "Kaartmans");
            // Navigating before rendering lets Mapviewer read its centre and zoom from the query
            // string.
            Services.GetRequiredService<NavigationManager>().NavigateTo("/beheer/map?DefaultLat=52.9935&DefaultLon=6.5614&ZoomFactor=18");
            IRenderedComponent<IComponent> cut = Render<Mapviewer>();
            // Looked up afresh on each call, because the render after a change can replace the
            // element.
            IElement NamesBox() => cut.FindAll(".e-checkbox-wrapper").Single(l => l.TextContent.Contains("WhatsApp groepnamen zichtbaar")).QuerySelector("input");

            NamesBox().Change(true);
            cut.WaitForAssertion(() => Assert.Contains("Centrum Binnenstad", cut.Find(".e-maps-shapes").TextContent), Wait);
            NamesBox().Change(false);
            // Unticking the names box removes the shape layer entirely, and the centre and zoom
            // from the link stay as given.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-maps-shapes")), Wait);
            Assert.Equal("Centre: 52.9935, 6.5614", cut.Find(".e-maps-centre").TextContent);
            Assert.Equal("Zoom: 18", cut.Find(".e-maps-zoom").TextContent);

            cut.Find(".e-checkbox-wrapper input").Change(true);
            // Dropdown clicks run through InvokeAsync on the renderer's dispatcher. Choosing
            // Centrum shows a marker at the seeded user's coordinates.
            cut.InvokeAsync(() => cut.Find(".e-ddl button").Click());
            cut.InvokeAsync(() => cut.FindAll(".e-ddl li").Single(li => li.TextContent == "Centrum").Click());
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".e-maps-marker"), m => m.TextContent == "52.9936, 6.5614"), Wait);

            cut.Find(".e-autocomplete input").Input("Brink 4");
            // The suggestion joins the seeded street and number, postcode and city. Picking it
            // zooms to 17 and puts the first marker on the user's coordinates.
            cut.WaitForAssertion(() => cut.FindAll(".e-autocomplete li").Single(li => li.TextContent == "Brink 4, 9401 HS Assen").Click(), Wait);
            Assert.Equal("Zoom: 17", cut.Find(".e-maps-zoom").TextContent);
            Assert.Equal("52.9936, 6.5614", cut.Find(".e-maps-marker").TextContent);
        }

        [Fact]
        public void Map_link_with_a_fractional_zoom_keeps_it_in_a_dutch_browser()
        {
            var culture = CultureInfo.CurrentCulture;
            // The previous culture is kept so that finally can restore it after the nl-NL run.
            CultureInfo.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                Services.GetRequiredService<NavigationManager>().NavigateTo("/beheer/map?DefaultLat=52.9935&DefaultLon=6.5614&ZoomFactor=12.5");
                IRenderedComponent<IComponent> cut = Render<Mapviewer>();
                // Under nl-NL, whose decimal separator is a comma, the query's 12.5 must still be
                // read and shown as 12.5, not rounded or misparsed.
                cut.WaitForAssertion(() => Assert.Equal("Zoom: 12.5", cut.Find(".e-maps-zoom").TextContent), Wait);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
