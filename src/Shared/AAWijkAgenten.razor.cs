using RennoLia.Shared.Services;
using RennoLia.Shared.WijkAgentData;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Cards;

namespace RennoLia.Client.Shared;

/// <summary>
/// Renders one horizontal Syncfusion card per matched record, built by BuildCard, BuildStacked and
/// BuildContent in nesting order.
/// </summary>
public class AAWijkAgenten : ComponentBase
{
	[Inject]
	private PolDataService PolDataService { get; set; }

	[Parameter]
	public string wijknaam { get; set; }

	/// <summary>
	/// Starts empty rather than null, so the first render emits nothing until the list is fetched.
	/// </summary>
	private List<Wijkagentenn> walijst = new List<Wijkagentenn>();
	/// <summary>
	/// When true, only the first matched record is rendered.
	/// </summary>
	[Parameter]
	public bool returnsingle { get; set; } = false;

	/// <summary>
	/// Refetches the full list whenever parameters change; if wijknaam is null the earlier list is
	/// kept unchanged.
	/// </summary>
	protected override async Task OnParametersSetAsync()
	{
		if (wijknaam != null)
		{
			walijst = await PolDataService.GetWijkAgenten();
			// Lowercasing both sides makes the substring test case-insensitive, e.g. wijknaam
			// "noord" keeps a record with werkgebied "Centrum-Noord".
			walijst = walijst.Where(w => w.werkgebied.ToLower().Contains(wijknaam.ToLower())).ToList();
		}
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (walijst == null)
		{
			return;
		}

		foreach (Wijkagentenn wa in walijst)
		{
			// Fallback image for records whose image url is null or empty.
			string imgURL = "assets/img/wijkagent.png";
			if (!string.IsNullOrEmpty(wa.afbeelding.url))
			{
				imgURL = wa.afbeelding.url;
			}

			builder.OpenComponent<SfCard>(0);
			builder.AddAttribute(1, "Orientation", CardOrientation.Horizontal);
			builder.AddAttribute(2, "ID", wa.naam);
			// The child content is a lambda, run later by the card, that captures this iteration's
			// record and image url.
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(card => BuildCard(card, wa, imgURL)));
			builder.CloseComponent();

			// Stops after the first card, since the list order decides which record is shown.
			if (returnsingle)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Emits the image followed by a stacked section that holds the header and content.
	/// </summary>
	private static void BuildCard(RenderTreeBuilder builder, Wijkagentenn wa, string imgURL)
	{
		// Sequence numbers are fixed literals, one per call site, so Blazor can match frames
		// across renders; each card repeats the same numbers, and renumbering or reusing them
		// across different sites would confuse its diffing.
		builder.OpenElement(4, "img");
		builder.AddAttribute(5, "class", "img-fluid rounded mx-auto d-block");
		builder.AddAttribute(6, "src", imgURL);
		builder.AddAttribute(7, "alt", wa.naam);
		builder.AddAttribute(8, "b-oxs4rv0xdo");
		builder.CloseElement();
		builder.AddMarkupContent(9, "\r\n                    ");
		builder.OpenComponent<CardStacked>(10);
		builder.AddAttribute(11, "ChildContent", (RenderFragment)(stacked => BuildStacked(stacked, wa)));
		builder.CloseComponent();
	}

	/// <summary>
	/// The header shows the name and work area, and the content holds the links.
	/// </summary>
	private static void BuildStacked(RenderTreeBuilder builder, Wijkagentenn wa)
	{
		builder.OpenComponent<CardHeader>(12);
		builder.AddAttribute(13, "Title", wa.naam);
		builder.AddAttribute(14, "SubTitle", wa.werkgebied);
		builder.CloseComponent();
		builder.AddMarkupContent(15, "\r\n                        ");
		builder.OpenComponent<CardContent>(16);
		builder.AddAttribute(17, "ChildContent", (RenderFragment)(content => BuildContent(content, wa)));
		builder.CloseComponent();
	}

	private static void BuildContent(RenderTreeBuilder builder, Wijkagentenn wa)
	{
		builder.OpenElement(18, "ul");
		builder.AddAttribute(19, "class", "social-icons");
		builder.AddAttribute(20, "b-oxs4rv0xdo");

		// Each social link is rendered only when its value is non-empty, so a card may show none
		// of them.
		if (!string.IsNullOrEmpty(wa.facebookUrl))
		{
			builder.OpenElement(21, "li");
			builder.AddAttribute(22, "b-oxs4rv0xdo");
			builder.OpenElement(23, "a");
			builder.AddAttribute(24, "href", wa.facebookUrl);
			builder.AddAttribute(25, "target", "_blank");
			builder.AddAttribute(26, "b-oxs4rv0xdo");
			builder.AddMarkupContent(27, "<i class=\"fa fa-facebook fa-4x fa-fw\" b-oxs4rv0xdo></i>");
			builder.CloseElement();
			builder.CloseElement();
		}

		if (!string.IsNullOrEmpty(wa.twitter.accountNaam))
		{
			builder.OpenElement(28, "li");
			builder.AddAttribute(29, "b-oxs4rv0xdo");
			builder.OpenElement(30, "a");
			// The link is formed by appending the account name to a fixed base address.
			builder.AddAttribute(31, "href", "https://twitter.com/" + wa.twitter.accountNaam);
			builder.AddAttribute(32, "target", "_blank");
			builder.AddAttribute(33, "b-oxs4rv0xdo");
			builder.AddMarkupContent(34, "<i class=\"fa-brands fa-x-twitter fa-4x fa-fw\" b-oxs4rv0xdo></i>");
			builder.CloseElement();
			builder.CloseElement();
		}

		if (!string.IsNullOrEmpty(wa.instagramUrl))
		{
			builder.OpenElement(35, "li");
			builder.AddAttribute(36, "b-oxs4rv0xdo");
			builder.OpenElement(37, "a");
			builder.AddAttribute(38, "href", wa.instagramUrl);
			builder.AddAttribute(39, "target", "_blank");
			builder.AddAttribute(40, "b-oxs4rv0xdo");
			builder.AddMarkupContent(41, "<i class=\"fa fa-instagram fa-4x fa-fw\" b-oxs4rv0xdo></i>");
			builder.CloseElement();
			builder.CloseElement();
		}

		// This channel link is the same for every record and always rendered.
		builder.AddMarkupContent(42, "<li b-oxs4rv0xdo><a href=\"https://www.youtube.com/user/politie\" target=\"_blank\" b-oxs4rv0xdo><i class=\"fa fa-youtube fa-4x fa-fw\" b-oxs4rv0xdo></i></a></li>\r\n                                ");

		builder.OpenElement(43, "li");
		builder.AddAttribute(44, "b-oxs4rv0xdo");
		builder.OpenElement(45, "a");
		// Appends a fragment to the record's page url, so the link opens that page at its contact
		// form.
		builder.AddAttribute(46, "href", wa.url + "#contactformulier");
		builder.AddAttribute(47, "target", "_blank");
		builder.AddAttribute(48, "b-oxs4rv0xdo");
		builder.AddMarkupContent(49, "<i class=\"fa fa-envelope fa-4x fa-fw\" b-oxs4rv0xdo></i>");
		builder.CloseElement();
		builder.CloseElement();

		// Closes the list opened at the top of this method and must come after every list item.
		builder.CloseElement();
		builder.AddMarkupContent(50, "\r\n                            ");
		// Fixed text with general phone links, identical on every card.
		builder.AddMarkupContent(51, "<div class=\"info-text\" b-oxs4rv0xdo><a class=\"text-info\" href=\"tel:09008844\" b-oxs4rv0xdo>Algemeen nummer 0900 - 8844</a><br b-oxs4rv0xdo>\r\n                                <strong b-oxs4rv0xdo><a class=\"text-danger\" href=\"tel:112\" b-oxs4rv0xdo>Bij spoed bel 112</a></strong></div>");
	}
}
