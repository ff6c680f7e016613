/*
 * Sends every /authentication/{action} URL to the framework's RemoteAuthenticatorView, which runs
 * the sign-in flow step named by the action segment.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace RennoLia.Client.Pages
{
    [Route("/authentication/{action}")]
    public class Authentication : ComponentBase
    {
        [Parameter] public string? Action { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RemoteAuthenticatorView>(0);
            // For /authentication/login, Action is "login".
            builder.AddAttribute(1, "Action", Action);
            builder.CloseComponent();
        }
    }
}
