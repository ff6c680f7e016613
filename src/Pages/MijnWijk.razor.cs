/*
 * Builds the neighbourhood page: a heading, the shared berichten menu marked with the mijnwijk
 * item, and a Syncfusion SfCard whose content is the AAWijkMisdaadChart component. The page has no
 * state or parameters, so its layout comes only from fixed markup and nested elements.
 */
using RennoLia.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Cards;

namespace RennoLia.Client.Pages
{
    /// <summary>
    /// Perspectief van een burger
    /// </summary>
    [Route("/mijnwijk")]
    public class MijnWijk : ComponentBase
    {
        /// <summary>
        /// Opbouw van de wijkpagina met de misdaadgrafiek
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container m-1 p-0");
            builder.AddMarkupContent(2, "<section><div style=\"margin-right: 15px;\"><div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Mijn wijk</h2>\r\n              <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div></div></section>\r\n    ");

            // This section holds both the menu and the card grid; its matching close is the fourth
            // of the five closes at the end.
            builder.OpenElement(3, "section");
            builder.OpenComponent<AABerichtenMenu>(4);
            builder.AddAttribute(5, "CurrentItem", "mijnwijk");
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\r\n        ");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "container m-0 p-0");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row row-cols-auto");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col");

            builder.OpenComponent<SfCard>(13);
            builder.AddAttribute(14, "ID", "");
            // The card's ChildContent puts CardContent inside the card, and CardContent's own
            // ChildContent puts the chart inside it; these lambdas run when SfCard renders its
            // child content.
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardContent>(16);
                card.AddAttribute(17, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<AAWijkMisdaadChart>(18);
                    content.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();

            // These five closes end, in order, the col, row and container divs, the section and
            // the outer div; dropping or reordering one unbalances the tree.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
