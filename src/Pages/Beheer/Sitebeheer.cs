/*
 * Renders an admin-only page listing sites, with an add button, an edit button on each row, and
 * two modal dialogs that share one edit form. It works on state inherited from SitebeheerBase:
 * siteList fills the table, sd is the model behind both dialogs, and IsEditorVisible and
 * IsAddVisible choose which dialog is open. Clicks are routed to AddSite, EditSite and
 * CancelClick, and a valid submit goes to UpdateSiteData or AddSiteData. Each dialog is built by
 * RenderSiteDialog, which wraps the form produced by RenderSiteForm.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using Syncfusion.Blazor.Popups;

namespace RennoLia.Client.Pages.Beheer
{
    [Authorize(Roles = "Admin")]
    [Route("/beheer/sitemanager")]
    public class Sitebeheer : SitebeheerBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0,
                "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Sites</h2>\r\n" +
                "    <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n\r\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-md-4");
            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "class", "btn btn-border");
            builder.AddAttribute(7, "data-toggle", "modal");
            builder.AddAttribute(8, "data-target", "#editSiteModal");
            // Creating the callback with this as receiver makes the page re-render after AddSite
            // has changed the model or the visibility flags.
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddSite()));
            builder.AddMarkupContent(10, "<i class=\"fa fa-user-plus\"></i> Site toevoegen");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n<br>");

            // While siteList is null, the method stops here, so neither the table nor the dialogs
            // are rendered until the list arrives.
            if (siteList == null)
            {
                builder.AddMarkupContent(12, "<p><em>Loading...</em></p>");
                return;
            }

            builder.OpenElement(13, "table");
            builder.AddAttribute(14, "class", "table");
            builder.AddMarkupContent(15, "<thead><tr><th>Sitenaam</th>\r\n                <th></th></tr></thead>\r\n        ");
            builder.OpenElement(16, "tbody");
            // Each iteration reuses sequence numbers 17 to 28, and rows are matched by position.
            // Because a foreach variable is fresh on each pass, every Bewerken lambda captures its
            // own row, so clicking the second row passes that row's cityId to EditSite.
            foreach (var site in siteList)
            {
                builder.OpenElement(17, "tr");
                builder.OpenElement(18, "td");
                builder.AddContent(19, site.cityName);
                builder.CloseElement();
                builder.AddMarkupContent(20, "\r\n                    ");
                builder.OpenElement(21, "td");
                builder.AddAttribute(22, "align", "right");
                builder.OpenElement(23, "button");
                builder.AddAttribute(24, "class", "btn btn-border");
                builder.AddAttribute(25, "data-toggle", "modal");
                builder.AddAttribute(26, "data-target", "#editSiteModal");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditSite(site.cityId)));
                builder.AddContent(28, "Bewerken");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // The region gives the helper its own sequence-number scope, so its numbers 0 to 9
            // cannot clash with the outer numbers 0 to 30.
            builder.OpenRegion(29);
            // The header reads sd.cityName each time it renders, so the title follows the shared
            // model and not the row that was clicked.
            RenderSiteDialog(builder, "editSiteModal", IsEditorVisible, value => IsEditorVisible = value,
                header =>
                {
                    header.AddContent(0, "Wijk ");
                    header.AddContent(1, sd.cityName);
                    header.AddContent(2, " bewerken");
                },
                UpdateSiteData);
            builder.CloseRegion();

            builder.OpenRegion(30);
            RenderSiteDialog(builder, "addSiteModal", IsAddVisible, value => IsAddVisible = value,
                header => header.AddContent(0, "Wijk toevoegen"),
                AddSiteData);
            builder.CloseRegion();
        }

        /// <summary>
        /// Visible plus VisibleChanged form a two-way binding: when the dialog closes itself, for
        /// example through the close icon, visibleChanged writes the new state back into the
        /// caller's flag.
        /// </summary>
        private void RenderSiteDialog(RenderTreeBuilder builder, string dataClass, bool visible, Action<bool> visibleChanged, RenderFragment header, Func<Task> onValidSubmit)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "data-class", dataClass);
            builder.AddAttribute(2, "ShowCloseIcon", true);
            builder.AddAttribute(3, "IsModal", true);
            builder.AddAttribute(4, "Visible", visible);
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visibleChanged));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", header);
                dialog.AddAttribute(2, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<EditForm>(0);
                    // Both dialogs bind the same sd instance, so whatever it holds when a dialog
                    // opens is what the form shows and submits.
                    content.AddAttribute(1, "Model", sd);
                    // EditForm calls onValidSubmit only after validation passes. An invalid submit
                    // leaves the dialog open and shows the messages.
                    content.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, onValidSubmit));
                    // The EditContext argument is ignored, and the method group RenderSiteForm is
                    // passed as the fragment.
                    content.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => RenderSiteForm));
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the form body: a data-annotations validator, one text field bound to sd.cityName
        /// with its validation message, a submit button and a cancel button.
        /// </summary>
        private void RenderSiteForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\r\n                    ");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "form-group");
            builder.AddMarkupContent(4, "<label for=\"Sitenaam\" class=\"control-label\">Sitenaam</label>\r\n                        ");
            builder.OpenComponent<InputText>(5);
            builder.AddAttribute(6, "for", "Sitenaam");
            builder.AddAttribute(7, "class", "form-control");
            builder.AddAttribute(8, "placeholder", "Sitenaam invullen");
            // Value, ValueChanged and ValueExpression together are the manual form of @bind-Value.
            // The expression tells the EditForm which field this input is, so its validation state
            // can be tracked.
            builder.AddAttribute(9, "Value", sd.cityName);
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => sd.cityName = value));
            builder.AddAttribute(11, "ValueExpression", (Expression<Func<string>>)(() => sd.cityName));
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\r\n                        ");
            builder.OpenComponent<ValidationMessage<string>>(13);
            // This expression must point to the same field as the input's ValueExpression, or the
            // messages would not appear next to that input.
            builder.AddAttribute(14, "For", (Expression<Func<string>>)(() => sd.cityName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n\r\n                    ");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "form-group");
            // A plain submit button, which makes the EditForm validate and then call the dialog's
            // onValidSubmit.
            builder.AddMarkupContent(18, "<button type=\"submit\" class=\"btn btn-common\">Opslaan</button>\r\n                        ");
            // type="button", so cancelling does not also submit the form.
            builder.OpenElement(19, "button");
            builder.AddAttribute(20, "type", "button");
            builder.AddAttribute(21, "class", "btn btn-border");
            // CancelClick is the only handler the form itself wires for closing a dialog without
            // saving.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
            builder.AddContent(23, "Annuleren");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
