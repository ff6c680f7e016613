/*
 * Tests the public pages of the client with bUnit against an in-process server whose store holds
 * seeded news, articles, police feeds, officers, tweets and wijken. Most tests render as a guest,
 * some as a signed-in member. They compare the markup with counts and texts taken from
 * Server.Store, so the expectations follow the seed data. Uitgelicht is checked together with a
 * HeadOutlet, to see the title and meta tags the page sets. EmptyFeedsTests clears every feed on a
 * server of its own, to reach the pages' empty-state texts.
 */
using System.Net.Http.Json;
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using RennoLia.Client.Pages;
using RennoLia.Client.Pages.Wijk;
using RennoLia.Client.Shared;
using RennoLia.Shared.ApplicationUser;
using RennoLia.Shared.TwitterData;
using Vermissingen = RennoLia.Client.Pages.Vermissingen;

namespace RennoLia.Tests
{
    public class PublicPagesTests : ClientTest
    {
        public PublicPagesTests(ServerFactory server) : base(server) { }

        [Fact]
        public void Home_guest_sees_carousel_news_and_counters()
        {
            var loaders = 0;
            // Every AALoading the page creates goes through this factory and adds one to loaders,
            // so the test can count how many loaders appeared.
            ComponentFactories.Add<AALoading>(() => { loaders++; return new AALoading(); });
            var cut = Render<RennoLia.Client.Pages.Index>();

            Assert.Contains("Digitale Buurtpreventie", cut.Find(".e-carousel").TextContent);
            // The news columns load independently: wait for the last item of each.
            cut.WaitForAssertion(() =>
            {
                Assert.Contains("Landelijke actie tegen phishing", cut.Markup);
                Assert.Contains("Inbraakpreventie in de donkere dagen", cut.Markup);
            });
            // Each news column showed the loader until its lists were in.
            Assert.Equal(2, loaders);
            // The loaders must be gone once both news columns have their lists.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindComponents<AALoading>()));
            var text = cut.Markup;
            Assert.Contains("AMBER Alert: Sophie (8) vermist", text);
            // Pinned first, then the other published articles newest first; the draft is hidden.
            Assert.True(text.IndexOf("Welkom bij de buurtpreventie") < text.IndexOf("Fietsdiefstal bij het station"));
            Assert.True(text.IndexOf("Fietsdiefstal bij het station") < text.IndexOf("Inbraakpreventie in de donkere dagen"));
            Assert.DoesNotContain("Concept: nieuwe wijkavond", text);
            Assert.Contains("Inbraak in woning aan de Dorpsstraat", text);
            Assert.Empty(cut.FindAll(".newsmenu-item"));
            // The counters are worked out from the store: users, wijken, alert groups and wijken
            // that have a Facebook URL, in that order on the page.
            var wijken = Server.Store.Wijken.Count.ToString();
            var fb = Server.Store.Wijken.Count(w => !string.IsNullOrEmpty(w.facebookUrl)).ToString();
            cut.WaitForAssertion(() => Assert.Equal(new[] { Server.Store.Users.Count.ToString(), wijken, Server.Store.AlertGroepen.Count.ToString(), fb },
                cut.FindAll(".counter-value").Select(e => e.TextContent)));
        }

        [Fact]
        public void Home_member_sees_news_menu_instead_of_carousel_and_counters()
        {
            // Signed in without roles, as a plain member.
            Auth.SetAuthorized("lid");
            var cut = Render<RennoLia.Client.Pages.Index>();

            cut.WaitForAssertion(() => Assert.Contains("Welkom bij de buurtpreventie", cut.Markup));
            Assert.NotEmpty(cut.FindAll(".newsmenu-item"));
            Assert.Empty(cut.FindAll(".e-carousel"));
            Assert.Empty(cut.FindAll(".counter-value"));
        }

        [Fact]
        public void About_lists_every_wijk_and_the_group_counts()
        {
            var cut = Render<About>();

            // One wijkinfo link per wijk, in the store's order.
            cut.WaitForAssertion(() => Assert.Equal(Server.Store.Wijken.Select(w => "wijkinfo/" + w.wijkNaam),
                cut.FindAll("a[href^='wijkinfo/']").Select(a => a.GetAttribute("href"))));
            Assert.Contains("Platform", cut.Markup);
            cut.WaitForAssertion(() => Assert.Contains($" WhatsApp groepen verspreid over {Server.Store.Wijken.Count}", cut.Markup));
            // The register link goes the footer's way, to the sign-in stand-in's register form.
            Assert.Equal("authentication/register", cut.FindAll("a").Single(a => a.TextContent == "registratie").GetAttribute("href"));
        }

        [Fact]
        public void Berichten_overview_and_news_local_before_national()
        {
            // Six distinct links to berichten subpages.
            Assert.Equal(6, Render<Berichten>().FindAll("a[href^='berichten/']").Select(a => a.GetAttribute("href")).Distinct().Count());

            var cut = Render<Berichten_Nieuws>();
            // One card for each local and each national news item, so neither list may be cut
            // short or merged away.
            cut.WaitForAssertion(() => Assert.Equal(Server.Store.Nieuws.Count + Server.Store.NieuwsNationaal.Count, cut.FindComponents<AANewsItemCard>().Count));
            var text = cut.Markup;
            // The local item must come before the national one.
            Assert.True(text.IndexOf("Aanhouding na winkeldiefstal") < text.IndexOf("Landelijke actie tegen phishing"));
            // Each card shows the place and the day-month-year date.
            Assert.Contains("Assen - 12-02-2025", text);
        }

        [Fact]
        public void Uitgelicht_shows_the_article_the_others_pinned_first_and_its_meta_and_without_or_with_an_unknown_id_the_list()
        {
            // HeadOutlet is rendered first, so the title and meta tags the Uitgelicht renders set
            // are collected in it.
            var head = Render<HeadOutlet>();
            // Without an id only the list shows, under the fallback texts.
            Render<Uitgelicht>();
            head.WaitForAssertion(() => Assert.Equal(new[] { "LanneVik!", "Samen maken wij Assen veilig" },
                new[] { head.Find("title").TextContent, head.Find("meta[name='description']").GetAttribute("content") }));

            // artID 3 is a seeded article; its text, teaser image and head metadata are checked
            // below.
            var cut = Render<Uitgelicht>(p => p.Add(u => u.artID, 3));

            cut.WaitForAssertion(() => Assert.Contains("gebruik een tweede slot", cut.Markup));
            Assert.Equal("/images/teasers/seed-teaser3.png", cut.Find("img.float-md-left").GetAttribute("src"));
            var text = cut.Markup;
            Assert.True(text.IndexOf("Welkom bij de buurtpreventie") < text.IndexOf("Inbraakpreventie in de donkere dagen"));
            // Of the three featured articles only the two others are linked; the shown one is left
            // out of the list.
            Assert.Equal(2, cut.FindAll("a[href^='/berichten/uitgelicht/']").Select(a => a.GetAttribute("href")).Distinct().Count());
            head.WaitForAssertion(() => Assert.Equal("Fietsdiefstal bij het station",
                head.Find("meta[property='og:title']").GetAttribute("content")));
            Assert.Equal("https://lannevik.example/berichten/uitgelicht/3", head.Find("meta[property='og:url']").GetAttribute("content"));

            // An unknown id leaves the whole list and the fallback texts.
            cut = Render<Uitgelicht>(p => p.Add(u => u.artID, 100013));
            // With an unknown id no article is shown, so all three links return.
            cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll("a[href^='/berichten/uitgelicht/']").Select(a => a.GetAttribute("href")).Distinct().Count()));
            head.WaitForAssertion(() => Assert.Equal("LanneVik!", head.Find("meta[property='og:title']").GetAttribute("content")));
        }

        [Fact]
        public void Gezocht_dossiers_and_vermissingen_show_their_feeds_and_photo_modal()
        {
            var gezocht = Render<Gezocht>();
            gezocht.WaitForAssertion(() => Assert.Contains("Wie herkent deze pinpasfraudeur?", gezocht.Markup));

            var dossiers = Render<Dossiers>();
            dossiers.WaitForAssertion(() => Assert.Contains("De fiets werd teruggevonden in het bos.", dossiers.Markup));

            var cut = Render<Vermissingen>();
            cut.WaitForAssertion(() => Assert.Contains("Onbekende man gevonden bij het Asserbos", cut.Markup));
            Assert.Contains("Sophie droeg een gele regenjas.", cut.Markup);
            Assert.Contains("Vermist: Marieke Dijkstra (42)", cut.Markup);
            Assert.Contains("Vermist: Daan (14)", cut.Markup);
            // The second photo link's modal falls back to the default profile icon.
            cut.FindAll("a[data-target='#showImage']")[1].Click();
            cut.WaitForAssertion(() => Assert.Equal("/assets/img/profile_icon.png", cut.Find("#showImage img").GetAttribute("src")));
        }

        [Fact]
        public void Wijkagenten_officers_tab_and_boa_tab()
        {
            var cut = Render<Wijkagenten>();
            cut.WaitForAssertion(() => Assert.Contains("Henk Visser", cut.Markup));

            // def "wb" opens the BOA tab, which leaves out the officers of the default tab.
            var wb = Render<Wijkagenten>(p => p.Add(w => w.def, "wb"));
            wb.WaitForAssertion(() => Assert.Contains("Lotte Jansen", wb.Markup));
            Assert.Equal("/images/boas/seed-boa1.png", wb.Find("img[alt='Sanne de Vries']").GetAttribute("src"));
            Assert.DoesNotContain("Henk Visser", wb.Markup);
        }

        [Fact]
        public void Tweets_filtered_by_hashtag_load_past_a_tweet_without_a_hashtag_list()
        {
            // The added tweet has an empty Entities object and so no hashtags; it must be skipped,
            // not stop loading, while the matching tweets still show.
            lock (Server.Store.Lock)
                Server.Store.Tweets["WijkagentMarsdijk"].Add(new Tweet { Id = "1003", Text = "Kijk op politie.nl", CreatedAt = DateTime.UtcNow, Entities = new Entities() });

            var cut = Render<AATwitterData>(p => p.Add(t => t.AccountName, "WijkagentMarsdijk").Add(t => t.HashTags, "Veiligheid"));

            cut.WaitForAssertion(() => Assert.Contains("extra controle op fietsverlichting", cut.Markup));
            Assert.DoesNotContain("Kijk op politie.nl", cut.Markup);
        }

        [Fact]
        public void Wijkinfo_shows_description_officers_participants_and_links()
        {
            lock (Server.Store.Lock)
                Server.Store.Users.Add(new ApplicationUser { Id = "wi-1", NormalizedEmail = "WI1@EXAMPLE.ORG", WijkId = "Peelo" });
            // Counted after the extra user is added, so the figure includes every Peelo user in
            // the store.
            var count = Server.Store.Users.Count(u => u.WijkId == "Peelo").ToString();

            var cut = Render<Wijkinfo>(p => p.Add(w => w.wijknaam, "Peelo"));

            cut.WaitForAssertion(() => Assert.Contains("gebouwd in de jaren zeventig", cut.Markup));
            cut.WaitForAssertion(() => Assert.Contains("Petra Mulder", cut.Markup));
            // An officer from another wijk must not appear on Peelo's page.
            Assert.DoesNotContain("Jan Hoekstra", cut.Markup);
            Assert.Contains(count, cut.Markup);
            Assert.NotNull(cut.Find("a[href='https://www.facebook.com/groups/peelo-alert']"));

            // "Oost" is matched as a whole word, not inside "Kloosterveen".
            var oost = Render<Wijkinfo>(p => p.Add(w => w.wijknaam, "Assen-Oost"));
            oost.WaitForAssertion(() => Assert.Contains("Fatima el Amrani", oost.Markup));
            Assert.DoesNotContain("Kees Smit", oost.Markup);
        }

        [Fact]
        public void Wijkinfo_of_unknown_wijk_ends_in_the_layout_notice_and_reaches_server()
        {
            // Rendered inside MainLayout, so the error the page raises reaches the layout's error
            // notice.
            var cut = Render<MainLayout>(p => p.Add(l => l.Body, b =>
            {
                b.OpenComponent<Wijkinfo>(0);
                b.AddAttribute(1, nameof(Wijkinfo.wijknaam), "Nergens");
                b.CloseComponent();
            }));

            cut.WaitForAssertion(() => Assert.Contains("onbekende technische fout", cut.Find(".alert-danger").TextContent));
            // The failed lookup also reaches the server, which records a message containing "404"
            // in SysMessages.
            Eventually(() => Assert.Contains(Server.Store.SysMessages, m => m.Contains("404")));
        }

        [Fact]
        public async Task Privacy_terms_cookies_and_contact_pages_render_and_a_contact_message_reaches_the_server()
        {
            var privacy = Render<AAPrivacy>();
            Assert.Contains("Privacy verklaring", privacy.Markup);
            Assert.Contains(privacy.FindAll("li"), li => li.TextContent == "4.5 E-mailadres");
            Assert.Contains("Gebruiksvoorwaarden", Render<AATerms>().Markup);
            var cookies = Render<AACookies>();
            Assert.Contains("Hoe gebruiken wij cookies", cookies.Markup);
            // The cookie page hosts exactly one GDPRManager component.
            Assert.Single(cookies.FindComponents<BytexDigital.Blazor.Components.CookieConsent.GDPRManager>());
            Assert.NotNull(Render<Contact>().Find("#contactForm"));

            // What the contact form's script posts is kept and passed on as a system message.
            var sent = await Server.CreateClient().PostAsJsonAsync("api/contact", new { name = "Anna", email = "anna@example.org", subject = "Vraag", message = "Hallo" });
            sent.EnsureSuccessStatusCode();
            Assert.Contains(Server.Store.SysMessages, m => m.Contains("anna@example.org") && m.Contains("Vraag") && m.Contains("Hallo"));
        }
    }

    /// <summary>The police feed pages on a server of its own, whose feeds hold nothing.</summary>
    public class EmptyFeedsTests : ClientTest
    {
        public EmptyFeedsTests(ServerFactory server) : base(server) { }

        [Fact]
        public void Feed_pages_with_nothing_to_show_say_so()
        {
            // Empties every police feed under the lock; this class has its own server, so no other
            // test sees the empty lists.
            lock (Server.Store.Lock)
            {
                Server.Store.Gezocht.Clear();
                Server.Store.Nieuws.Clear();
                Server.Store.NieuwsNationaal.Clear();
                Server.Store.GezochtDossiers.Clear();
                Server.Store.Vermisten.Clear();
                Server.Store.VermisteKinderen.Clear();
                Server.Store.VermisteVolwassenen.Clear();
                Server.Store.Ongeidentificeerden.Clear();
            }

            // Each feed page is awaited until its own empty-state text appears.
            var gezocht = Render<Gezocht>();
            gezocht.WaitForAssertion(() => Assert.Contains("Momenteel geen berichten beschikbaar...", gezocht.Markup));
            var nieuws = Render<Berichten_Nieuws>();
            nieuws.WaitForAssertion(() => Assert.Contains("Momenteel geen berichten beschikbaar...", nieuws.Markup));
            var dossiers = Render<Dossiers>();
            dossiers.WaitForAssertion(() => Assert.Contains("Momenteel geen dossiers beschikbaar...", dossiers.Markup));
            var vermissingen = Render<Vermissingen>();
            vermissingen.WaitForAssertion(() => Assert.Contains("Momenteel geen vermissingen beschikbaar...", vermissingen.Markup));
        }
    }
}
