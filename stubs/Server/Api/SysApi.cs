// Stand-in for the API server: system messages from SysService, kept and passed to the Admin hub group.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;

namespace RennoLia.Server.Api
{
    public static class SysApi
    {
        public static void MapSysApi(this WebApplication app)
        {
            app.MapPost("api/sys/message", async ([FromBody] string message, Store store, IHubContext<AAHub> hub) =>
            {
                lock (store.Lock) store.SysMessages.Add(message);
                await hub.Clients.Group("Admin").SendAsync("ReceiveMessage", "Systeem", message);
                return Results.Ok();
            });
        }
    }
}
