// Stand-in for BytexDigital.Blazor.Components.CookieConsent (not served by NuGet here):
// keeps the visitor's cookie choice in the browser's localStorage.
using Microsoft.JSInterop;

namespace BytexDigital.Blazor.Components.CookieConsent
{
    public class CookieConsentService
    {
        private const string StorageKey = "cookieConsent";
        private readonly IJSRuntime js;

        public CookieConsentService(IJSRuntime js) => this.js = js;

        public async Task<bool> IsAcceptedAsync() =>
            await js.InvokeAsync<string>("localStorage.getItem", StorageKey) == "accepted";

        /// <summary>Tells every consent block the new choice, so they all show it at once.</summary>
        public event Action<bool> Changed;

        public async Task AcceptAsync()
        {
            await js.InvokeVoidAsync("localStorage.setItem", StorageKey, "accepted");
            Changed?.Invoke(true);
        }

        public async Task RevokeAsync()
        {
            await js.InvokeVoidAsync("localStorage.removeItem", StorageKey);
            Changed?.Invoke(false);
        }
    }
}
