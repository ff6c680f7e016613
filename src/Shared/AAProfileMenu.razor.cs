/*
 * Renders a fixed grid of four icon links to account-management pages (profile, e-mail, password,
 * personal data), two per row with a full-width break div between the pairs, as one static markup
 * block.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace  RennoLia.Client.Shared
{
	public class AAProfileMenu : ComponentBase
	{
		private const string MenuMarkup =
			"<div class=\"container-fluid\"><div class=\"row justify-content-center\"><div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"Identity/Account/Manage\"><i class=\"fa fa-user-circle\"></i></a></div>\r\n" +
			"\t\t\t<small>Profiel bewerken</small></div>\r\n" +
			"\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"Identity/Account/Manage/Email\"><i class=\"fa fa-envelope\"></i></a></div>\r\n" +
			"\t\t\t<small>E-mail wijzigen</small></div>\r\n" +
			"\t\t<div class=\"w-100\"></div>\r\n" +
			"\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"Identity/Account/Manage/ChangePassword\"><i class=\"fa fa-key\"></i></a></div>\r\n" +
			"\t\t\t<small>Wachtwoord wijzigen</small></div>\r\n" +
			"\t\t<div class=\"col newsmenu-item\"><div class=\"icon\"><a href=\"Identity/Account/Manage/PersonalData\"><i class=\"fa fa-tags\"></i></a></div>\r\n" +
			"\t\t\t<small>Persoonlijke Data</small></div></div></div>";

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The hrefs have no leading slash, so the browser resolves them against the page's
			// base URI rather than the current path's root.
			builder.AddMarkupContent(0, MenuMarkup);
		}
	}
}
