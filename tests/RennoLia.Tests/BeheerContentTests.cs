/*
 * Drives the admin management pages with bUnit against the in-process server from ClientTest,
 * signed in with the Admin role set in the constructor. Each test seeds or creates its own records
 * in Server.Store under Store.Lock, renders a page and acts on the markup the stubbed Syncfusion
 * components produce (.e-dialog, .e-grid, .e-row, .e-toolbar). It then checks the re-rendered
 * markup with WaitForAssertion and the store with Eventually, because the store changes without a
 * render. The class fixture shares one server and store across all tests here, so records are
 * picked by unique text or id, never by position alone.
 */
using System.Globalization;
using System.Security.Claims;
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using RennoLia.Client.Pages.Beheer;
using RennoLia.Client.Shared;
using RennoLia.Shared;
using RennoLia.Shared.Articles;
using RennoLia.Shared.TwitterData;
using RennoLia.Server;
using RennoLia.Shared.WijkBoaData;
using AppUser = RennoLia.Shared.ApplicationUser.ApplicationUser;

namespace RennoLia.Tests
{
    /// <summary>The beheer pages of an Admin, each on records the test makes itself.</summary>
    public class BeheerContentTests : ClientTest
    {
        /// <summary>
        /// Every test starts as user admin in the Admin role; RenderPolApiManagerAt later adds a
        /// sub claim for a user it seeds itself.
        /// </summary>
        public BeheerContentTests(ServerFactory server) : base(server)
        {
            Auth.SetAuthorized("admin");
            Auth.SetRoles("Admin");
        }

        [Fact]
        public void Dashboard_shows_schedule_monitor_and_reloads_it()
        {
            var cut = Render<Beheer>();

            // After the first load the grid is expected to list a job for the nieuws/lokaal feed.
            cut.WaitForAssertion(() => Assert.Contains("Feed laden: nieuws/lokaal", cut.Find(".e-grid").TextContent));
            Assert.NotNull(cut.Find("a[href='/beheer/articles']"));
            // A Twitter key is added to the store under its lock with no render. Only after the
            // danger button is clicked should a row for it appear, so the button must fetch the
            // list again rather than reuse the first one.
            lock (Server.Store.Lock) Server.Store.Tweets["BeheerTest"] = new List<Tweet>();
            cut.Find("button.btn-danger").Click();
            cut.WaitForAssertion(() => Assert.Contains("Feed laden: twitter/BeheerTest", cut.Find(".e-grid").TextContent));
        }

        /// <summary>The API manager of a signed-in admin who lives at (lat, lon).</summary>
        private IRenderedComponent<PolApiManager> RenderPolApiManagerAt(string userId, string lat, string lon)
        {
            // The coordinates are stored as strings on the user; the page finds this user through
            // the sub claim set next.
            lock (Server.Store.Lock) Server.Store.Users.Add(new AppUser { Id = userId, GeoLat = lat, GeoLon = lon });
            Auth.SetClaims(new Claim("sub", userId));
            return Render<PolApiManager>();
        }

        /// <summary>
        /// Picks the first body row whose second cell equals the data class exactly. First throws
        /// when no row matches, so callers use it only inside WaitForAssertion or after the rows
        /// have loaded.
        /// </summary>
        private static AngleSharp.Dom.IElement FeedRow(IRenderedComponent<PolApiManager> cut, string dataclass) =>
            cut.FindAll("tbody tr").First(r => r.Children[1].TextContent == dataclass);

        [Fact]
        public void Feed_parameters_are_added_with_own_location_and_edited()
        {
            var cut = RenderPolApiManagerAt("beheer-admin", "52.9876", "6.5432");
            cut.WaitForAssertion(() => Assert.Contains("gezocht/dossiers", cut.Find("tbody").TextContent));

            // The row is found and clicked inside one InvokeAsync on the renderer, so no render
            // can replace the row in between.
            cut.InvokeAsync(() => FeedRow(cut, "gezocht/dossiers").QuerySelector("button").Click());
            // The opened dialog is expected to propose the user's own latitude, 52.9876, in the
            // latitude input.
            cut.WaitForAssertion(() => Assert.Equal("52.9876", cut.Find(".e-dialog input[placeholder='Lattitude invullen']").GetAttribute("value")));
            cut.InvokeAsync(() => cut.Find(".e-dialog form").Submit());
            PolDataParams p = null;
            Eventually(() => p = Assert.Single(Server.Store.PolDataParams, x => x.dataclass == "gezocht/dossiers"));
            // Expected record: cityid 1, radius 10.0, maxitems 10, and the user's string
            // coordinates held as the doubles 52.9876 and 6.5432.
            Assert.Equal((1, 10.0, 10, 52.9876, 6.5432), (p.cityid, p.radius, p.maxitems, p.lat, p.lon));

            // Wait for the dialog to close before reopening, so the following finds hit the newly
            // opened dialog and not the old one.
            cut.WaitForAssertion(() => Assert.Null(cut.FindAll(".e-dialog").FirstOrDefault()));
            cut.InvokeAsync(() => FeedRow(cut, "gezocht/dossiers").QuerySelector("button").Click());
            // The third select sets maxitems. Single at the end checks that 25 is written to the
            // same record rather than added as a second one.
            cut.WaitForAssertion(() => cut.FindAll(".e-dialog select")[2].Change("25"));
            cut.InvokeAsync(() => cut.Find(".e-dialog form").Submit());
            Eventually(() => Assert.Equal(25, Server.Store.PolDataParams.Single(x => x.dataclass == "gezocht/dossiers").maxitems));
        }

        [Fact]
        public void New_feed_parameters_propose_the_own_location_in_a_dutch_browser()
        {
            // The culture is switched to nl-NL, whose decimal separator is a comma, and restored
            // in finally so that later tests run under the old culture.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                var cut = RenderPolApiManagerAt("beheer-nl", "52.9876", "6.5432");
                cut.WaitForAssertion(() => Assert.Contains("vermist", cut.Find("tbody").TextContent));
                cut.InvokeAsync(() => FeedRow(cut, "vermist").QuerySelector("button").Click());
                // Even under a comma culture both inputs must show the dotted values exactly as
                // the user's strings hold them.
                cut.WaitForAssertion(() => Assert.Equal(("52.9876", "6.5432"),
                    (cut.Find(".e-dialog input[placeholder='Lattitude invullen']").GetAttribute("value"), cut.Find(".e-dialog input[placeholder='Longitude invullen']").GetAttribute("value"))));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Cancelled_feed_parameter_edit_changes_nothing()
        {
            var cut = RenderPolApiManagerAt("beheer-annuleer", "52.99", "6.56");
            // A local function, so that each use looks the row up again in the current markup
            // instead of keeping an element from an earlier render.
            AngleSharp.Dom.IElement Lokaal() => FeedRow(cut, "nieuws/lokaal");
            // The fourth cell of the row shows maxitems, 10 before the edit.
            cut.WaitForAssertion(() => Assert.Equal("10", Lokaal().Children[3].TextContent));

            cut.InvokeAsync(() => Lokaal().QuerySelector("button").Click());
            cut.WaitForAssertion(() => cut.FindAll(".e-dialog select")[2].Change("25"));
            // Annuleren must close the dialog without saving. The row and the stored maxitems both
            // stay 10, although the select was set to 25.
            cut.InvokeAsync(() => cut.FindAll(".e-dialog button").Single(b => b.TextContent == "Annuleren").Click());
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")));
            Assert.Equal("10", Lokaal().Children[3].TextContent);
            Assert.Equal(10, Server.Store.PolDataParams.Single(x => x.dataclass == "nieuws/lokaal").maxitems);
        }

        [Fact]
        public void Article_list_filters_previews_and_deletes()
        {
            // The word zebra makes the filter below match this article alone among everything else
            // the shared store holds.
            var a = SeedArticle("Lijsttest zebra");
            var cut = Render<Article>();
            cut.WaitForAssertion(() => Assert.Contains("Lijsttest zebra", cut.Markup));

            // The query is upper case while the title is lower case, so exactly one row must still
            // match; both Input and KeyUp are raised before the check.
            cut.Find("input.form-control").Input("ZEBRA");
            cut.Find("input.form-control").KeyUp();
            cut.WaitForAssertion(() => Assert.Single(cut.FindAll("tbody tr")));
            cut.FindAll("tbody button").First(b => b.TextContent == "Voorbeeld").Click();
            // The preview dialog shows the intro that SeedArticle builds as "intro " plus the
            // title.
            cut.WaitForAssertion(() => Assert.Contains("intro Lijsttest zebra", cut.Find(".e-dialog").TextContent));

            cut.FindAll("tbody button").First(b => b.TextContent == "Verwijderen").Click();
            // Deleting goes through the #deleteArtModal confirmation. Only its danger button
            // removes the article, first from the store and then from the table.
            cut.Find("#deleteArtModal .btn-danger").Click();
            Eventually(() => Assert.DoesNotContain(Server.Store.Articles, x => x.Id == a.Id));
            cut.WaitForAssertion(() => Assert.DoesNotContain("Lijsttest zebra", cut.Find("tbody").TextContent));
        }

        [Fact]
        public void New_article_is_posted_then_edited()
        {
            var cut = Render<AddArticle>();
            // Opening the teaser dropdown and picking seed-teaser2.png are retried together,
            // because the list items exist only once the file list has loaded.
            cut.WaitForAssertion(() =>
            {
                cut.Find(".e-ddl button").Click();
                cut.FindAll(".e-list-item").First(li => li.TextContent.Contains("seed-teaser2.png")).Click();
            });
            cut.Find("input.form-control").Change("Nieuw artikel");
            cut.Find("textarea.e-input").Change("Korte intro");
            cut.Find("textarea.e-rte-content").Change("<p>Body</p>");
            // Setting the second checkbox is expected to give Publish true while Pinned stays
            // false.
            cut.FindAll("input[type=checkbox]")[1].Change(true);
            cut.Find("form").Submit();

            Articles saved = null;
            Eventually(() => saved = Assert.Single(Server.Store.Articles, x => x.Title == "Nieuw artikel"));
            Assert.Equal(("Korte intro", "<p>Body</p>", "seed-teaser2.png", false, true),
                (saved.Intro, saved.Maintext, saved.TeaserImage, saved.Pinned, saved.Publish));

            // A second render with artID set loads the saved article. Its title must appear in the
            // field before it is changed, and the record with the same Id is updated.
            var edit = Render<AddArticle>(p => p.Add(x => x.artID, saved.Id));
            edit.WaitForAssertion(() => Assert.Equal("Nieuw artikel", edit.Find("input.form-control").GetAttribute("value")));
            edit.Find("input.form-control").Change("Gewijzigd artikel");
            edit.Find("form").Submit();
            Eventually(() => Assert.Equal("Gewijzigd artikel", Server.Store.Articles.Single(x => x.Id == saved.Id).Title));
        }

        [Fact]
        public void Article_without_title_is_not_saved()
        {
            int before = Server.Store.Articles.Count;
            var cut = Render<AddArticle>();
            // Waits for tfiles to fill, so the form is fully loaded before it is submitted.
            cut.WaitForState(() => cut.Instance.tfiles.Count > 0);
            cut.Find("textarea.e-input").Change("Alleen een intro");
            // Submit is retried inside the block until a validation message for the missing title
            // appears.
            cut.WaitForAssertion(() => { cut.Find("form").Submit(); Assert.NotEmpty(cut.FindAll(".validation-message")); });
            // The sleep gives any save that was sent 300 ms to reach the store before the count is
            // compared with the count taken before rendering.
            Thread.Sleep(300);
            Assert.Equal(before, Server.Store.Articles.Count);
        }

        [Fact]
        public void Site_is_added_and_renamed()
        {
            var cut = Render<Sitebeheer>();
            // Assen is expected among the sites the store starts with.
            cut.WaitForAssertion(() => Assert.Contains("Assen", cut.Find("tbody").TextContent));
            // button.btn-border opens the add dialog, whose input.form-control holds the site
            // name.
            cut.Find("button.btn-border").Click();
            cut.WaitForElement(".e-dialog input.form-control").Change("Testsite");
            cut.Find(".e-dialog form").Submit();
            AAParams site = null;
            Eventually(() => site = Assert.Single(Server.Store.Sites, s => s.cityName == "Testsite"));

            cut.WaitForAssertion(() => Assert.Contains("Testsite", cut.Find("tbody").TextContent));
            cut.FindAll("tbody tr").First(r => r.TextContent.Contains("Testsite")).QuerySelector("button").Click();
            cut.WaitForElement(".e-dialog input.form-control").Change("Testsite hernoemd");
            cut.Find(".e-dialog form").Submit();
            // The rename is looked up by the cityId of the added site, so it must change that
            // record rather than add a new one.
            Eventually(() => Assert.Equal("Testsite hernoemd", Server.Store.Sites.Single(s => s.cityId == site.cityId).cityName));
        }

        [Fact]
        public void Site_edit_that_is_cancelled_or_refused_loses_nothing_and_shows_nothing_false()
        {
            var site = new AAParams { cityName = "Annuleersite" };
            // NextId and Add run under the same lock, so no other insert can take the same cityId
            // in between.
            lock (Server.Store.Lock) { site.cityId = Store.NextId(Server.Store.Sites, s => s.cityId); Server.Store.Sites.Add(site); }
            // The toast is rendered on its own so that messages raised by the page can be read
            // from its markup.
            var toast = Render<AAToast>();
            var cut = Render<Sitebeheer>();
            cut.WaitForAssertion(() => Assert.Contains("Annuleersite", cut.Find("tbody").TextContent));

            cut.FindAll("tbody tr").First(r => r.TextContent.Contains("Annuleersite")).QuerySelector("button").Click();
            cut.WaitForElement(".e-dialog input.form-control").Change("Nooit opgeslagen");
            cut.FindAll(".e-dialog button").Single(b => b.TextContent == "Annuleren").Click();
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-dialog")));
            Assert.Contains("Annuleersite", cut.Find("tbody").TextContent);
            Assert.Equal("Annuleersite", Server.Store.Sites.Single(s => s.cityId == site.cityId).cityName);

            cut.FindAll("tbody tr").First(r => r.TextContent.Contains("Annuleersite")).QuerySelector("button").Click();
            cut.WaitForElement(".e-dialog input.form-control").Change("Geweigerd");
            // The site is removed from the store while the dialog is open, so the save is refused.
            // The toast must report this and the dialog must stay open with the typed name
            // Geweigerd.
            lock (Server.Store.Lock) Server.Store.Sites.Remove(site);
            cut.Find(".e-dialog form").Submit();
            toast.WaitForAssertion(() => Assert.Contains("Site niet opgeslagen", toast.Markup));
            Assert.Equal("Geweigerd", cut.Find(".e-dialog input.form-control").GetAttribute("value"));
        }

        [Fact]
        public void Boa_is_added_edited_given_a_photo_and_deleted()
        {
            var cut = Render<Boabeheer>();
            cut.WaitForAssertion(() => Assert.Contains("Sanne de Vries", cut.Find(".e-grid").TextContent));
            // Each find-and-act goes through Do, so the grid cannot re-render between finding an
            // element and clicking or changing it.
            Do(cut, () => Button(cut, "Add").Click());
            Do(cut, () => cut.Find("input[name=naam]").Change("Test Boa"));
            Do(cut, () => cut.Find("input[name=werkgebied]").Change("Kloosterveen"));
            // Update on the toolbar saves the new row. The server must give the BOA a non-empty
            // uid, which all later steps use to find it.
            Do(cut, () => Button(cut, "Update").Click());
            WijkBoa boa = null;
            Eventually(() => boa = Assert.Single(Server.Store.Boas, b => b.naam == "Test Boa"));
            Assert.False(string.IsNullOrEmpty(boa.uid));

            // Retries Row, which throws until the Test Boa row is in the grid.
            cut.WaitForAssertion(() => Row(cut));
            Do(cut, () => Row(cut).Click());
            Do(cut, () => Button(cut, "Edit").Click());
            Do(cut, () => cut.Find("input[name=email]").Change("test@boa.example"));
            Do(cut, () => Button(cut, "Update").Click());
            Eventually(() => Assert.Equal("test@boa.example", Server.Store.Boas.Single(b => b.uid == boa.uid).email));

            cut.WaitForAssertion(() => Assert.Contains("test@boa.example", Row(cut).TextContent));
            Do(cut, () => Row(cut).Click());
            // The last InputFile is used for the upload. By the row-order matching that Uploader
            // relies on, it is the uploader of the last grid row.
            cut.FindComponents<InputFile>().Last().UploadFiles(InputFileContent.CreateFromText("png", "test-boa.png"));
            Eventually(() => Assert.Equal("test-boa.png", Server.Store.Boas.Single(b => b.uid == boa.uid).afbeelding));
            // The delete button for the photo is expected only once the row shows a stored
            // afbeelding; clearing it leaves an empty string rather than null.
            cut.WaitForAssertion(() => Row(cut).QuerySelector(".buttondelete"));
            Do(cut, () => Row(cut).QuerySelector(".buttondelete").Click());
            Eventually(() => Assert.Equal("", Server.Store.Boas.Single(b => b.uid == boa.uid).afbeelding));

            // Wait until the delete button is gone, so the row is re-rendered before it is
            // selected for Delete.
            cut.WaitForAssertion(() => Assert.Null(Row(cut).QuerySelector(".buttondelete")));
            Do(cut, () => Row(cut).Click());
            Do(cut, () => Button(cut, "Delete").Click());
            Eventually(() => Assert.DoesNotContain(Server.Store.Boas, b => b.uid == boa.uid));
        }

        [Fact]
        public void Boa_photo_goes_to_the_boa_of_the_uploader_used_not_the_selected_row()
        {
            var een = new WijkBoa { uid = "foto-een", naam = "Foto Boa Een", werkgebied = "Peelo", afbeelding = "" };
            var twee = new WijkBoa { uid = "foto-twee", naam = "Foto Boa Twee", werkgebied = "Loon", afbeelding = "" };
            lock (Server.Store.Lock) Server.Store.Boas.AddRange(new[] { een, twee });
            var cut = Render<Boabeheer>();
            cut.WaitForAssertion(() => Assert.Contains("Foto Boa Twee", cut.Find(".e-grid").TextContent));

            // Row Een is selected, but the file goes through Twee's uploader. Only Twee's
            // afbeelding may change, and Een's stays empty.
            Do(cut, () => RowOf(cut, "Foto Boa Een").Click());
            Uploader(cut, "Foto Boa Twee").UploadFiles(InputFileContent.CreateFromText("png", "foto-twee.png"));
            Eventually(() => Assert.Equal("foto-twee.png", Server.Store.Boas.Single(b => b.uid == "foto-twee").afbeelding));
            Assert.Equal("", Server.Store.Boas.Single(b => b.uid == "foto-een").afbeelding);
        }

        [Fact]
        public void Boa_photo_changes_for_a_boa_deleted_meanwhile_show_an_error()
        {
            var boa = new WijkBoa { uid = "weg-boa", naam = "Weg Boa", werkgebied = "Peelo", afbeelding = "weg.png" };
            lock (Server.Store.Lock) Server.Store.Boas.Add(boa);
            var toast = Render<AAToast>();
            var cut = Render<Boabeheer>();
            // The delete button appears only because of the seeded weg.png. Once it shows, the BOA
            // is removed from the store without the page knowing.
            cut.WaitForAssertion(() => Assert.NotNull(RowOf(cut, "Weg Boa").QuerySelector(".buttondelete")));
            lock (Server.Store.Lock) Server.Store.Boas.Remove(boa);

            // Both the delete and the upload for the vanished BOA must end in a toast error rather
            // than pass silently.
            Do(cut, () => RowOf(cut, "Weg Boa").QuerySelector(".buttondelete").Click());
            toast.WaitForAssertion(() => Assert.Contains("Afbeelding niet verwijderd", toast.Markup));
            Uploader(cut, "Weg Boa").UploadFiles(InputFileContent.CreateFromText("png", "weg-nieuw.png"));
            toast.WaitForAssertion(() => Assert.Contains("Afbeelding niet opgeslagen", toast.Markup));
        }

        /// <summary>
        /// Names are chosen unique, so a Contains match cannot hit another BOA's row.
        /// </summary>
        private static AngleSharp.Dom.IElement RowOf(IRenderedComponent<Boabeheer> cut, string naam) =>
            cut.FindAll("tr.e-row").First(r => r.TextContent.Contains(naam));

        /// <summary>The uploader in the row of the named BOA.</summary>
        private static IRenderedComponent<InputFile> Uploader(IRenderedComponent<Boabeheer> cut, string naam) =>
            cut.FindComponents<InputFile>()[cut.FindAll("tr.e-row").ToList().FindIndex(r => r.TextContent.Contains(naam))];

        /// <summary>Finds and acts in one step on the renderer, so no render comes in between.</summary>
        private static void Do(IRenderedComponent<Boabeheer> cut, Action action) => cut.InvokeAsync(action);

        /// <summary>
        /// Matches the toolbar button text exactly, as in Add, Edit, Update or Delete.
        /// </summary>
        private static AngleSharp.Dom.IElement Button(IRenderedComponent<Boabeheer> cut, string text) =>
            cut.FindAll(".e-toolbar button").First(b => b.TextContent == text);

        /// <summary>
        /// Finds the row of the BOA created by the first BOA test. First throws until that row
        /// exists, and WaitForAssertion relies on this to retry.
        /// </summary>
        private static AngleSharp.Dom.IElement Row(IRenderedComponent<Boabeheer> cut) =>
            cut.FindAll("tr.e-row").First(r => r.TextContent.Contains("Test Boa"));
    }
}
