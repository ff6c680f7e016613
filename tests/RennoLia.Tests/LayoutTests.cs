/*
 * Renders MainLayout with bUnit against the test server. It checks the layout's menu, body and
 * footer, and that cookie consent is written to, read back from and removed from localStorage
 * through JS interop, with every consent block updating at once. It also checks that a page which
 * throws during initialisation is replaced by an error notice, that the error is reported to the
 * server's SysMessages, and that a toast appears when the report cannot be sent.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using RennoLia.Client.Shared;

namespace RennoLia.Tests
{
    public class LayoutTests : ClientTest
    {
        public LayoutTests(ServerFactory server) : base(server) { }

        /// <summary>
        /// A page that fails in OnInitialized with the message kapot, which the tests then look for
        /// in the notice's report.
        /// </summary>
        private class Throwing : ComponentBase
        {
            protected override void OnInitialized() => throw new InvalidOperationException("kapot");
        }

        [Fact]
        public void Layout_shows_menu_body_footer_and_cookie_block()
        {
            var cut = Render<MainLayout>(p => p.Add(l => l.Body, b => b.AddMarkupContent(0, "<p id=\"body\">inhoud</p>")));

            Assert.NotNull(cut.Find("header nav a[href='berichten']"));
            Assert.Equal("inhoud", cut.Find("#body").TextContent);
            Assert.Equal(10, cut.FindAll("footer a[href^='wijkinfo/']").Count);
            cut.WaitForAssertion(() => Assert.Contains("Cookies accepteren", cut.Find("footer .cookie-consent").TextContent));
        }

        [Fact]
        public void Cookie_choice_is_kept_in_localStorage_taken_back_and_shown_by_every_block()
        {
            // getItem returns null here, meaning no choice is stored yet, so the block offers
            // Cookies accepteren.
            JSInterop.Setup<string>("localStorage.getItem", "cookieConsent").SetResult(null);
            var cut = Render<MainLayout>();

            cut.WaitForElement("footer .cookie-consent button").Click();
            Assert.Equal("accepted", JSInterop.VerifyInvoke("localStorage.setItem").Arguments[1]);

            // After a reload the stored choice is read back and can be taken back; on the cookies
            // page its own block shows the change at once too.
            JSInterop.Setup<string>("localStorage.getItem", "cookieConsent").SetResult("accepted");
            var reloaded = Render<MainLayout>(p => p.Add(l => l.Body, b => { b.OpenComponent<AACookies>(0); b.CloseComponent(); }));
            // The footer's block and the AACookies page's block must both offer Cookies
            // verwijderen, and a single click in the footer must switch both back.
            reloaded.WaitForAssertion(() => Assert.Equal(2, reloaded.FindAll(".cookie-consent").Count(b => b.TextContent.Contains("Cookies verwijderen"))));
            reloaded.Find("footer .cookie-consent button").Click();
            JSInterop.VerifyInvoke("localStorage.removeItem");
            Assert.Equal(2, reloaded.FindAll(".cookie-consent").Count(b => b.TextContent.Contains("Cookies accepteren")));
        }

        [Fact]
        public void Exception_in_page_shows_notice_reaches_server_and_next_page_renders()
        {
            var cut = Render<MainLayout>(p => p.Add(l => l.Body, b => { b.OpenComponent<Throwing>(0); b.CloseComponent(); }));

            Assert.Contains("onbekende technische fout", cut.Find(".alert-danger").TextContent);
            Eventually(() => Assert.Contains(Server.Store.SysMessages, m => m.Contains("kapot")));

            // The next page renders instead of the notice.
            cut.Render(p => p.Add(l => l.Body, b => b.AddMarkupContent(0, "<p id=\"body\">volgende</p>")));
            // Rendering a new body must clear the error notice, so the layout recovers instead of
            // staying on the error.
            Assert.Equal("volgende", cut.Find("#body").TextContent);
            Assert.Empty(cut.FindAll(".alert-danger"));
        }

        [Fact]
        public void Exception_report_that_cannot_reach_the_server_shows_a_toast()
        {
            // This later registration of HttpClient replaces the one ClientTest added when the
            // service is resolved. It points at an address the report cannot reach, so sending
            // fails.
            Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri("http://127.0.0.1:9/") });
            var toast = Render<AAToast>();
            var cut = Render<MainLayout>(p => p.Add(l => l.Body, b => { b.OpenComponent<Throwing>(0); b.CloseComponent(); }));

            Assert.Contains("onbekende technische fout", cut.Find(".alert-danger").TextContent);
            toast.WaitForAssertion(() => Assert.Contains("Melding niet verzonden!", toast.Markup));
        }
    }
}
