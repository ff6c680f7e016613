/*
 * Renders the about page as the AATopics, AAWijken and AAFeatures components in that order, with a
 * markup frame of bare line breaks between each pair.
 */
using RennoLia.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Pages
{
    [Route("/about")]
    public class About : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0 to 4 stay fixed so the render diff can match each frame between
            // renders.
            builder.OpenComponent<AATopics>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\r\n\r\n\r\n\r\n");
            builder.OpenComponent<AAWijken>(2);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n\r\n\r\n");
            builder.OpenComponent<AAFeatures>(4);
            builder.CloseComponent();
        }
    }
}
