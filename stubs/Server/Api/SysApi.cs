// Stand-in for the API server: system messages from SysService and messages from the contact
// form's stand-in script (src/wwwroot/js/contact.js), kept and passed to the Admin hub group.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;

namespace RennoLia.Server.Api
{
    public static class SysApi
    {
        public static void MapSysApi(this WebApplication app)
        {
            app.MapPost("api/sys/message", ([FromBody] string message, Store store, IHubContext<AAHub> hub) => Pass(message, store, hub));
            app.MapPost("api/contact", (ContactMessage m, Store store, IHubContext<AAHub> hub) =>
                Pass("Contactformulier van " + m.name + " (" + m.email + "): " + m.subject + "\r\n" + m.message, store, hub));
        }

        private static async Task<IResult> Pass(string message, Store store, IHubContext<AAHub> hub)
        {
            lock (store.Lock) store.SysMessages.Add(message);
            await hub.Clients.Group("Admin").SendAsync("ReceiveMessage", "Systeem", message);
            return Results.Ok();
        }

        public record ContactMessage(string name, string email, string subject, string message);
    }
}
