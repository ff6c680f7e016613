/*
 * Shows a live message log fed by a SignalR hub inside a card. OnInitializedAsync does its work
 * only for signed-in users. It takes the sender id from the "sub" claim or the identity name,
 * builds a hub connection whose tokens come from the access token provider, registers the
 * ReceiveMessage handler, starts the connection and, for the Admin role, joins a group. Incoming
 * messages are appended to a list that the render tree draws, and the footer buttons either clear
 * that list or send a test message. DisposeAsync closes the connection when the component goes
 * away.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.Blazor.Cards;
using System.Security.Claims;

namespace RennoLia.Client.Shared;

public partial class AASystemlog : ComponentBase, IAsyncDisposable
{
	/// <summary>
	/// Stays null for anonymous users because it is only built inside the authenticated branch;
	/// SendMessage and DisposeAsync check for that.
	/// </summary>
	private HubConnection? hubConnection;
	/// <summary>
	/// Sender id sent with echo messages: the identity name, replaced by the first "sub" claim when
	/// one exists.
	/// </summary>
	private string uid;

	/// <summary>
	/// Each entry reads "sender : text"; the list grows with every received message until ClearLog
	/// empties it.
	/// </summary>
	private List<string> messages = new();

	[Parameter]
	public string MessageGroup { get; set; }

	[Parameter]
	public string Width { get; set; }

	[Parameter]
	public string Height { get; set; }

	/// <summary>
	/// True only when a connection exists and is in the Connected state; read at render time to
	/// pick the header icon.
	/// </summary>
	public bool IsConnected => hubConnection?.State == HubConnectionState.Connected;

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

	[Inject]
	public IAccessTokenProvider AccessTokenProvider { get; set; }

	private ClaimsPrincipal user;

	/// <summary>
	/// Sequence numbers are fixed literals so the diff can match frames between renders; the
	/// message loop reuses 16 and 17 for every item, so entries are matched by position.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SfCard>(0);
		builder.AddAttribute(1, "ID", "");
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
		{
			card.OpenComponent<CardHeader>(3);
			card.AddAttribute(4, "Title", "Systeemlog");
			card.AddAttribute(5, "SubTitle", "");
			card.AddAttribute(6, "ImagePosition", ImagePosition.After);
			card.AddAttribute(7, "ImageUrl", IsConnected ? "/assets/img/plugs_connected.png" : "/assets/img/plugs_disconnected.png");
			card.CloseComponent();

			card.OpenComponent<CardContent>(8);
			card.AddAttribute(9, "EnableSeparator", true);
			card.CloseComponent();

			card.OpenComponent<CardContent>(10);
			card.AddAttribute(11, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(12, "div");
				// column-reverse on the scroll box keeps the list anchored to the bottom, so the
				// newest lines stay in view as the list grows.
				content.AddAttribute(13, "style", "width: " + Width + "; height: " + Height + "; overflow-y: scroll; display: flex; flex-direction: column-reverse;");
				content.OpenElement(14, "ul");
				content.AddAttribute(15, "id", "messagesList");
				foreach (var message in messages)
				{
					content.OpenElement(16, "li");
					content.AddContent(17, message);
					content.CloseElement();
				}
				content.CloseElement();
				content.CloseElement();
			}));
			card.CloseComponent();

			card.OpenComponent<CardFooter>(18);
			card.AddAttribute(19, "ChildContent", (RenderFragment)(footer =>
			{
				footer.OpenComponent<CardFooterContent>(20);
				footer.AddAttribute(21, "ChildContent", (RenderFragment)(buttons =>
				{
					buttons.OpenElement(22, "button");
					buttons.AddAttribute(23, "class", "btn btn-common");
					// Handlers are bound with this component as receiver, so the component
					// re-renders after each one finishes; ClearLog relies on that instead of
					// calling StateHasChanged.
					buttons.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearLog));
					buttons.AddContent(25, "Log wissen");
					buttons.CloseElement();

					buttons.OpenElement(26, "button");
					buttons.AddAttribute(27, "class", "btn btn-common");
					buttons.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendMessage));
					buttons.AddContent(29, "Echo bericht versturen");
					buttons.CloseElement();
				}));
				footer.CloseComponent();
			}));
			card.CloseComponent();
		}));
		builder.CloseComponent();
	}

	protected override async Task OnInitializedAsync()
	{
		var state = await AuthenticationStateProvider.GetAuthenticationStateAsync();
		user = state.User;
		if (user.Identity.IsAuthenticated)
		{
			uid = user.Identity.Name;
			if (user.HasClaim(x => x.Type == "sub"))
			{
				var claim = user.FindFirst("sub");
				if (claim != null)
					uid = claim.Value;
			}

			// Built once; a later pass through initialization reuses the existing connection.
			if (hubConnection == null)
			{
				hubConnection = new HubConnectionBuilder()
				.WithUrl(NavigationManager.ToAbsoluteUri("/hubs/aahub"), options =>
				{
					// The SignalR client calls this delegate when it needs a token, so each
					// request goes back to the provider instead of reusing a stored token.
					options.AccessTokenProvider = async () =>
					{
						var newtokenresult = await AccessTokenProvider.RequestAccessToken();
						// Without a token (e.g. an expired session) the hub is asked without one.
						newtokenresult.TryGetToken(out var token);
						return token?.Value;
					};
				})
				.Build();
			}
			// Registered before the start and the group join, so no message sent right after them is
			// lost. The handler's uid parameter hides the field and holds the sender's id.
			// StateHasChanged is needed because hub callbacks are not UI events, so nothing else
			// triggers a re-render.
			hubConnection.On<string, string>("ReceiveMessage", (uid, message) =>
			{
				string msgtoshow = uid + " : " + message;
				messages.Add(msgtoshow);
				StateHasChanged();
			});

			// Started only from Disconnected, so a connection that is already starting or
			// connected is left alone.
			if (hubConnection.State == HubConnectionState.Disconnected)
			{
				await hubConnection.StartAsync();
			}

			// Group membership is requested only after the start succeeded; non-admin users stay
			// connected but join no group here.
			if (hubConnection.State == HubConnectionState.Connected)
			{
				if (user.IsInRole("Admin"))
				{
					if (string.IsNullOrEmpty(MessageGroup))
						MessageGroup = "Admin";

					await hubConnection.InvokeAsync("JoinGroup", MessageGroup);
				}
			}
		}
	}
	/// <summary>
	/// Always targets the "Admin" group, not MessageGroup, with the text "Test". SendAsync returns
	/// once the message is sent, without waiting for a hub result. Does nothing before a connection
	/// exists.
	/// </summary>
	private async Task SendMessage()
	{
		if (hubConnection != null)
		{
			await hubConnection.SendAsync("SendMessageToGroup", "Admin", uid, "Test");
		}
	}

	/// <summary>
	/// Only empties the list; the view refreshes because the click callback re-renders the
	/// component.
	/// </summary>
	private async Task ClearLog()
	{
		messages.Clear();
	}

	/// <summary>
	/// Disposing the hub connection also stops it; there is nothing to do when it was never built.
	/// </summary>
	public async ValueTask DisposeAsync()
	{
		if (hubConnection is not null)
		{
			await hubConnection.DisposeAsync();
		}
	}
}
