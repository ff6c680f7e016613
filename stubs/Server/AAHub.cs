// Stand-in for the API server's SignalR hub at /hubs/aahub.
using Microsoft.AspNetCore.SignalR;

namespace RennoLia.Server
{
    public class AAHub : Hub
    {
        public Task JoinGroup(string group) => Groups.AddToGroupAsync(Context.ConnectionId, group);

        public Task SendMessageToGroup(string group, string uid, string message) =>
            Clients.Group(group).SendAsync("ReceiveMessage", uid, message);
    }
}
