/*
 * Renders the entries returned by PolDataService.GetWijkAgenten as a grid of cards.
 * OnInitializedAsync loads the list once. Until it arrives, the initial empty list renders an
 * empty section, and a null result renders nothing. Each card shows a photo or a placeholder, the
 * name linked to the entry's page and the work area. It also has social links only for the
 * accounts that are filled in, plus fixed YouTube, contact-form and phone links.
 */
using RennoLia.Shared.Services;
using RennoLia.Shared.WijkAgentData;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Shared;

public partial class AAWijkAgentenLijst : ComponentBase
{
    [Inject]
    private PolDataService PolDataService { get; set; }

	/// <summary>
	/// Starts empty rather than null, so the first render, before the fetch completes, draws an
	/// empty section.
	/// </summary>
	private List<Wijkagentenn> walijst = new();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// A null service result skips the whole section.
		if (walijst != null)
		{
			builder.OpenElement(0, "section");
			builder.AddAttribute(1, "id", "team");
			builder.AddAttribute(2, "class", "section-padding bg-gray");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "container");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "row");
			foreach (var agent in walijst)
			{
				builder.OpenElement(7, "div");
				// Three cards per row on large screens, two on medium and one on small.
				builder.AddAttribute(8, "class", "col-lg-4 col-md-6 col-xs-12");
				builder.OpenElement(9, "div");
				builder.AddAttribute(10, "class", "team-item wow fadeInRight");
				builder.AddAttribute(11, "data-wow-delay", "0.2s");
				builder.OpenElement(12, "div");
				builder.AddAttribute(13, "class", "row");
				builder.AddAttribute(14, "style", "min-height: 180px;");

				builder.OpenElement(15, "div");
				builder.AddAttribute(16, "class", "col-4");
				// Assumes afbeelding itself is set; only an empty url falls back to the
				// placeholder image.
				if (string.IsNullOrEmpty(agent.afbeelding.url))
				{
					builder.AddMarkupContent(17, "<img class=\"img-fluid rounded mx-auto d-block\" src=\"assets/img/wijkagent.png\" alt=\"Geen foto beschikbaar\">");
				}
				else
				{
					builder.OpenElement(18, "img");
					builder.AddAttribute(19, "class", "img-fluid rounded mx-auto d-block");
					builder.AddAttribute(20, "src", agent.afbeelding.url);
					builder.AddAttribute(21, "alt", agent.afbeelding.altText);
					builder.CloseElement();
				}
				builder.CloseElement();

				builder.OpenElement(22, "div");
				builder.AddAttribute(23, "class", "col-8");

				builder.OpenElement(24, "div");
				builder.AddAttribute(25, "class", "info-text");
				builder.OpenElement(26, "h3");
				builder.OpenElement(27, "a");
				builder.AddAttribute(28, "href", agent.url);
				builder.AddAttribute(29, "target", "_blank");
				builder.AddContent(30, agent.naam);
				builder.CloseElement();
				builder.CloseElement();
				builder.OpenElement(31, "p");
				builder.AddContent(32, agent.werkgebied);
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(33, "ul");
				builder.AddAttribute(34, "class", "social-icons");
				if (!string.IsNullOrEmpty(agent.facebookUrl))
				{
					builder.OpenElement(35, "li");
					builder.OpenElement(36, "a");
					builder.AddAttribute(37, "href", agent.facebookUrl);
					builder.AddAttribute(38, "target", "_blank");
					builder.AddMarkupContent(39, "<i class=\"fa fa-facebook fa-4x fa-fw\"></i>");
					builder.CloseElement();
					builder.CloseElement();
				}
				// twitter must be non-null as well; the profile link is the Twitter base address
				// followed by the account name.
				if (!string.IsNullOrEmpty(agent.twitter.accountNaam))
				{
					builder.OpenElement(40, "li");
					builder.OpenElement(41, "a");
					builder.AddAttribute(42, "href", "https://twitter.com/" + agent.twitter.accountNaam);
					builder.AddAttribute(43, "target", "_blank");
					builder.AddMarkupContent(44, "<i class=\"fa-brands fa-x-twitter fa-4x fa-fw\"></i>");
					builder.CloseElement();
					builder.CloseElement();
				}
				if (!string.IsNullOrEmpty(agent.instagramUrl))
				{
					builder.OpenElement(45, "li");
					builder.OpenElement(46, "a");
					builder.AddAttribute(47, "href", agent.instagramUrl);
					builder.AddAttribute(48, "target", "_blank");
					builder.AddMarkupContent(49, "<i class=\"fa fa-instagram fa-4x fa-fw\"></i>");
					builder.CloseElement();
					builder.CloseElement();
				}
				// The same fixed video-channel link appears on every card.
				builder.AddMarkupContent(50, "<li><a href=\"https://www.youtube.com/user/politie\" target=\"_blank\"><i class=\"fa fa-youtube fa-4x fa-fw\"></i></a></li>");
				builder.OpenElement(51, "li");
				builder.OpenElement(52, "a");
				// The contact icon reuses the page url with the "#contactformulier" fragment
				// appended.
				builder.AddAttribute(53, "href", agent.url + "#contactformulier");
				builder.AddAttribute(54, "target", "_blank");
				builder.AddMarkupContent(55, "<i class=\"fa fa-envelope fa-4x fa-fw\"></i>");
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();

				// Fixed phone links, identical on every card.
				builder.AddMarkupContent(56,
					"<div class=\"info-text\"><p><a class=\"text-info\" href=\"tel:09008844\">Algemeen nummer 0900 - 8844</a></p>\r\n" +
					"                                        <p><strong><a class=\"text-danger\" href=\"tel:112\">Bij spoed bel 112</a></strong></p></div>");
				// Closes the col-8 column; the next three closes end the inner row, the team-item
				// and the card column, in that order.
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			// Closes the row, container and section opened before the loop.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Blazor renders once before this await finishes and again after walijst is replaced.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		walijst = await PolDataService.GetWijkAgenten();
	}
}
