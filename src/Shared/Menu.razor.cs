/*
 * Builds admin and message-navigation pieces of the UI with RenderTreeBuilder calls. The
 * components share no state: one awaits two counts from the injected AAUserService during
 * initialization and renders them as plain numbers, while the two menus emit fixed link markup
 * gated by AuthorizeView, one requiring the Admin role and one also hiding the link that matches
 * its CurrentItem parameter.
 */
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace RennoLia.Client.Shared
{
    /// <summary>
    /// Shows two counts, each in its own coloured row with a text label on the left and the number
    /// on the right.
    /// </summary>
    public class AABeheerInfo : ComponentBase
	{
		/// <summary>
		/// Both counts start at 0 and that is what the first render shows, because Blazor renders
		/// once while OnInitializedAsync is still awaiting and again after it completes.
		/// </summary>
		private int waitingtobeadded = 0;
		private int addressproblems = 0;

		/// <summary>
		/// Filled by dependency injection before initialization; default! only silences the
		/// nullable warning, so the service must be registered or creating the component fails.
		/// </summary>
		[Inject]
		private AAUserService AAUserService { get; set; } = default!;
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "container");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "row p-3 mb-2 bg-warning text-white");
			builder.AddMarkupContent(4, "<div class=\"col-8 text-left\">Nieuwe aanmeldingen toevoegen aan WhatsApp</div>\r\n\t\t");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "col-4");
			// AddContent writes the integer as text, so the cell shows whatever the field holds at
			// each render.
			builder.AddContent(7, waitingtobeadded);
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(8, "\r\n\t");
			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "row p-3 mb-2  bg-info text-white");
			builder.AddMarkupContent(11, "<div class=\"col-8 text-left\">Nieuwe aanmeldingen waarvan adresgegevens niet kloppen</div>\r\n\t\t");
			builder.OpenElement(12, "div");
			builder.AddAttribute(13, "class", "col-4");
			builder.AddContent(14, addressproblems);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
		/// <summary>
		/// The two counts are fetched one after the other: the second request starts only after the
		/// first has returned, and the final render happens after both.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			waitingtobeadded = await this.AAUserService.CountWaitingToBeAdded();
			addressproblems = await this.AAUserService.CountAddressProblems();
		}
	}
    /// <summary>
    /// Static admin link bar with no parameters or state.
    /// </summary>
    public class AABeheerMenu : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // With Roles set, AuthorizeView renders the Authorized fragment only for users in the
            // Admin role; everyone else gets nothing, since no NotAuthorized content is supplied.
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddAttribute(1, "Roles", "Admin");
            // The fragment writes to its own builder, content, and receives the authentication
            // state as context; its sequence numbers belong to that builder, not the outer one.
            builder.AddAttribute(2, "Authorized", (RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (content) =>
            {
                content.AddMarkupContent(3, "<div class=\"container-fluid mb-2\"><div class=\"row justify-content-center row-cols-auto\" style=\"background-color:aliceblue;\"><div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/articles\"><i class=\"fa fa-newspaper\"></i></a></div>\r\n                    <small>Artikelen</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/sitemanager\"><i class=\"fa fa-map-marker\"></i></a></div>\r\n                    <small>Sitemanager</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/wijkmanager\"><i class=\"fa fa-building\"></i></a></div>\r\n                    <small>Wijkmanager</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/alertgroepen\"><i class=\"fa fa-whatsapp\"></i></a></div>\r\n                    <small>Alertgroepen</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/groupmappings\"><i class=\"fa fa-sitemap\"></i></a></div>\r\n                    <small>Addressmappings</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/gebruikers\"><i class=\"fa fa-user\"></i></a></div>\r\n                    <small>Gebruikers</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/polapimanager\"><i class=\"fa fa-plug\"></i></a></div>\r\n                    <small>API Manager</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/map\"><i class=\"fa fa-map\"></i></a></div>\r\n                    <small>Kaart</small></div>\r\n                <div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/beheer/nieuwsbrief\"><i class=\"fa fa-newspaper\"></i></a></div>\r\n                    <small>Mailings</small></div></div></div>");
            }));
            builder.CloseComponent();
        }
    }
    public class AABerichtenMenu : ComponentBase
    {
        /// <summary>
        /// Compared against each category key; for example "gezocht" hides that link and leaves the
        /// other five. If the parent supplies no value the property stays null, no comparison
        /// matches, and all six category links render.
        /// </summary>
        [Parameter]
        public string CurrentItem { get; set; } = default!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-center row-cols-auto");
            // Each conditional block has its own constant sequence number, so when CurrentItem
            // changes the diff can tell exactly which link appeared or disappeared. The category
            // hrefs are relative and resolve against the document's base URI.
            if (CurrentItem != "nieuws")
            {
                builder.AddMarkupContent(4, "<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"berichten/nieuws\" title=\"Nieuws\"><i class=\"fa fa-newspaper\"></i></a></div>\r\n\t\t\t<small>Nieuws</small></div>");
            }
            if (CurrentItem != "uitgelicht")
            {
                builder.AddMarkupContent(5, "<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"berichten/uitgelicht\" title=\"Uitgelicht\"><i class=\"fa fa-user-shield\"></i></a></div>\r\n\t\t\t<small>Uitgelicht</small></div>");
            }
            if (CurrentItem != "gezocht")
            {
                builder.AddMarkupContent(6, "<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"berichten/gezocht\" title=\"Gezocht\"><i class=\"fa fa-id-card\"></i></a></div>\r\n\t\t\t<small>Gezocht</small></div>");
            }
            if (CurrentItem != "eigenaargezocht")
            {
                builder.AddMarkupContent(7, "<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"berichten/eigenaargezocht\" title=\"Eigenaar gezocht\"><i class=\"fa fa-bicycle\"></i></a></div>\r\n\t\t\t<small>Eigenaar gezocht</small></div>");
            }
            if (CurrentItem != "vermissingen")
            {
                builder.AddMarkupContent(8, "<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"berichten/vermissingen\" title=\"Vermissingen\"><i class=\"fa fa-street-view\"></i></a></div>\r\n\t\t\t<small>Vermissingen</small></div>");
            }
            if (CurrentItem != "dossiers")
            {
                builder.AddMarkupContent(9, "<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"berichten/dossiers\" title=\"Dossiers\"><i class=\"fa fa-file-invoice\"></i></a></div>\r\n\t\t\t<small>Dossiers</small></div>");
            }
            // Without Roles, AuthorizeView renders the portal link for any authenticated user,
            // whatever their role.
            builder.OpenComponent<AuthorizeView>(10);
            builder.AddAttribute(11, "Authorized", (RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (content) =>
            {
                // The same omission rule applies inside the fragment, so on the portal page itself
                // the link is hidden. Unlike the category links, this href is root-relative.
                if (CurrentItem != "mijnportaal")
                {
                    content.AddMarkupContent(12, "<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"/mijnportaal\" title=\"Mijn Portaal\"><i class=\"fa fa-user\"></i></a></div>\r\n\t\t\t\t\t<small>Mijn portaal</small></div>");
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        protected override async Task OnInitializedAsync()
        {
        }
    }
}
