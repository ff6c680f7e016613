/*
 * Renders an admin-only page that lists API endpoint entries with their parameters, plus two modal
 * dialogs for editing and adding a parameter set, by building the render tree by hand. The entry
 * list, parameter list, site list, the shared model p, the visibility flags and the click and
 * submit handlers are all inherited. Each table row joins an entry to a parameter set by dataclass
 * and cityid, and to a site name by city id. Both dialogs bind their forms to the same p, so a
 * dialog edits whatever p holds when it is shown. Helper methods open regions so that each helper
 * can number its frames from zero.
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
    /// <summary>
    /// Only users in the Admin role can reach this route; the role check runs before any rendering.
    /// </summary>
    [Authorize(Roles = "Admin")]
    [Route("/beheer/polapimanager")]
    public class PolApiManager : PolApiManagerBase
    {
        /// <summary>
        /// The raw option markup becomes the child content of an InputSelect, which parses the
        /// chosen value string into the type of the bound property.
        /// </summary>
        private const string SiteOptions = "<option value=\"1\">Assen</option>";

        /// <summary>
        /// Only the add dialog uses these values; the edit dialog takes the dataclass as free text
        /// instead.
        /// </summary>
        private const string DataclassOptions =
            "<option value=\"wijkagenten\">Wijkagenten</option>\r\n" +
            "<option value=\"nieuws/lokaal\">Nieuws lokaal</option>\r\n" +
            "<option value=\"nieuws\">Nieuws nationaal</option>\r\n" +
            "<option value=\"gezocht\">Gezocht</option>\r\n" +
            "<option value=\"gezocht/gezochtepersonen\">Gezochte personen</option>\r\n" +
            "<option value=\"gezocht/dossiers\">Dossiers</option>\r\n" +
            "<option value=\"vermist\">Vermist</option>\r\n" +
            "<option value=\"vermist/vermistevolwassenen\">Vermiste volwassenen</option>\r\n" +
            "<option value=\"vermist/ongeidentificeerd\">Vermist ongeidentificeerd</option>\r\n" +
            "<option value=\"vermist/vermistekinderen\">Vermiste kinderen</option>\r\n" +
            "<option value=\"gezocht/nationaleopsporingslijst\">Nationale opsporingslijst</option>\r\n" +
            "<option value=\"gezocht/eigenaargezocht\">Eigenaar gezocht</option>\r\n" +
            "<option value=\"twitter/POL_ASSEN\">Twitter POL_ASSEN</option>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">API Endpoints</h2>\r\n    <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>");
            // Until the inherited entry list is set, only the header and a loading note are
            // rendered, so neither the table nor the dialogs exist yet.
            if (eList == null)
            {
                builder.AddMarkupContent(1, "<p><em>Loading...</em></p>");
                return;
            }

            builder.OpenElement(2, "table");
            builder.AddAttribute(3, "class", "table");
            builder.AddMarkupContent(4, "<thead><tr><th>Site</th>\r\n                <th>API Dataclass</th>\r\n                <th>Radius</th>\r\n                <th>Max items</th>\r\n                <th>Longitude</th>\r\n                <th>Lattitude</th>\r\n                <th>Last update</th>\r\n                <th></th></tr></thead>\r\n        ");
            builder.OpenElement(5, "tbody");
            // Every iteration reuses sequence numbers 6 to 28, which Blazor allows inside loops;
            // with no key set, rows are diffed by their position.
            foreach (var entry in eList)
            {
                // When no parameter set matches, param is null, so the radius, max items,
                // longitude and latitude cells render empty. If several sets match, the first one
                // wins.
                var param = pList.FirstOrDefault(x => x.dataclass == entry.dataclass && x.cityid == entry.cityid);

                builder.OpenElement(6, "tr");
                builder.OpenElement(7, "td");
                // If no site has this city id, the null-conditional read yields null and the Site
                // cell stays empty.
                builder.AddContent(8, sList.FirstOrDefault(x => x.cityId == entry.cityid)?.cityName);
                builder.CloseElement();
                builder.OpenElement(9, "td");
                builder.AddContent(10, entry.dataclass);
                builder.CloseElement();
                builder.OpenElement(11, "td");
                builder.AddContent(12, param?.radius);
                builder.CloseElement();
                builder.OpenElement(13, "td");
                builder.AddContent(14, param?.maxitems);
                builder.CloseElement();
                builder.OpenElement(15, "td");
                builder.AddContent(16, param?.lon);
                builder.CloseElement();
                builder.OpenElement(17, "td");
                builder.AddContent(18, param?.lat);
                builder.CloseElement();
                builder.OpenElement(19, "td");
                builder.AddContent(20, TranslateDateTime(entry.lastupdated));
                builder.CloseElement();
                builder.OpenElement(21, "td");
                builder.AddAttribute(22, "align", "right");
                builder.OpenElement(23, "button");
                builder.AddAttribute(24, "class", "btn btn-border");
                builder.AddAttribute(25, "data-toggle", "modal");
                builder.AddAttribute(26, "data-target", "#editSiteModal");
                // The lambda captures this iteration's entry, so each button passes its own row to
                // EditParams. The Bootstrap data attributes sit alongside this Blazor click
                // handler.
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditParams(entry)));
                builder.AddContent(28, "Parameters");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // The edit dialog's header and fields read p when the fragments run. Its values
            // therefore reflect whatever EditParams last put into p.
            AddDialog(builder, 29, "editSiteModal", IsEditorVisible, value => IsEditorVisible = value,
                header =>
                {
                    header.AddContent(0, "Dataclass ");
                    header.AddContent(1, p.dataclass);
                    header.AddContent(2, " bewerken");
                },
                UpdateParamData,
                form =>
                {
                    AddSelectGroup(form, 0, "CityId", "Site", "cityid", p.cityid, value => p.cityid = value, () => p.cityid, SiteOptions);
                    AddInputGroup<InputText, string>(form, 1, "Dataclass", "Dataclass", "radius", "Dataclass invullen", p.dataclass, value => p.dataclass = value, () => p.dataclass);
                    // Passing false adds no selected attribute, so the selected option comes only
                    // from the bound value.
                    AddSelectGroup(form, 2, "Wijk", "Radius", "Radius", p.radius, value => p.radius = value, () => p.radius, RadiusOptions(false));
                    AddSelectGroup(form, 3, "maxitems", "Max items", "Radius", p.maxitems, value => p.maxitems = value, () => p.maxitems, MaxItemsOptions(false));
                    AddInputGroup<InputNumber<double>, double>(form, 4, "Lat", "Lat", "radius", "Lattitude invullen", p.lat, value => p.lat = value, () => p.lat);
                    AddInputGroup<InputNumber<double>, double>(form, 5, "Lon", "Longitude", "radius", "Longitude invullen", p.lon, value => p.lon = value, () => p.lon);
                });

            // The add dialog offers a fixed dataclass list in place of free text. Its radius and
            // max items lists mark 10 as selected in the markup.
            AddDialog(builder, 30, "addSiteModal", IsAddVisible, value => IsAddVisible = value,
                header => header.AddContent(0, "Dataclass toevoegen"),
                AddParamData,
                form =>
                {
                    AddSelectGroup(form, 0, "CityId", "Site", "cityid", p.cityid, value => p.cityid = value, () => p.cityid, SiteOptions);
                    AddSelectGroup(form, 1, "Dataclass", "Dataclass", "Radius", p.dataclass, value => p.dataclass = value, () => p.dataclass, DataclassOptions);
                    AddSelectGroup(form, 2, "Wijk", "Radius", "Radius", p.radius, value => p.radius = value, () => p.radius, RadiusOptions(true));
                    AddSelectGroup(form, 3, "maxitems", "Max items", "Radius", p.maxitems, value => p.maxitems = value, () => p.maxitems, MaxItemsOptions(true));
                    AddInputGroup<InputNumber<double>, double>(form, 4, "Lat", "Lat", "radius", "Lattitude invullen", p.lat, value => p.lat = value, () => p.lat);
                    AddInputGroup<InputNumber<double>, double>(form, 5, "Lon", "Longitude", "radius", "Longitude invullen", p.lon, value => p.lon = value, () => p.lon);
                });
        }

        /// <summary>
        /// Returns the options 0.5, 2, 5, 10 and 25 km. For example, with preselect true the 10
        /// option is emitted as &lt;option selected value="10"&gt;, and with false it has no
        /// selected attribute.
        /// </summary>
        private static string RadiusOptions(bool preselect) =>
            "<option value=\"0.5\">0.5 km</option>\r\n" +
            "<option value=\"2\">2 km</option>\r\n" +
            "<option value=\"5\">5 km</option>\r\n" +
            (preselect ? "<option selected value=\"10\">10 km</option>\r\n" : "<option value=\"10\">10 km</option>\r\n") +
            "<option value=\"25\">25 km</option>";

        /// <summary>
        /// Returns two options, 10 and 25. Only the 10 option can carry the selected attribute.
        /// </summary>
        private static string MaxItemsOptions(bool preselect) =>
            (preselect ? "<option selected value=\"10\">10</option>\r\n" : "<option value=\"10\">10</option>\r\n") +
            "<option value=\"25\">25</option>";

        /// <summary>
        /// Builds one Syncfusion modal dialog inside a region, so it occupies a single sequence
        /// number (29 or 30) in the parent while its inner frames start at 0. The form's model is
        /// p, and onValidSubmit runs only after the DataAnnotationsValidator finds no errors.
        /// </summary>
        private void AddDialog(RenderTreeBuilder builder, int sequence, string dataClass, bool visible, Action<bool> setVisible, RenderFragment header, Func<Task> onValidSubmit, RenderFragment fields)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "data-class", dataClass);
            builder.AddAttribute(2, "ShowCloseIcon", true);
            builder.AddAttribute(3, "IsModal", true);
            builder.AddAttribute(4, "Visible", visible);
            // When the dialog is closed from its close icon, setVisible receives false, so the
            // inherited flag and the next render stay in step.
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, setVisible));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", header);
                dialog.AddAttribute(2, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<EditForm>(0);
                    content.AddAttribute(1, "Model", p);
                    content.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, onValidSubmit));
                    // The EditContext argument is unused. Rendering the fields inside EditForm's
                    // child content is still required, because the input and validation components
                    // need the EditContext it cascades.
                    content.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                    {
                        form.OpenComponent<DataAnnotationsValidator>(0);
                        form.CloseComponent();
                        form.AddContent(1, fields);
                        form.OpenElement(2, "div");
                        form.AddAttribute(3, "class", "form-group");
                        // This submit button triggers EditForm validation. The cancel button below
                        // is type button, so it calls CancelClick without submitting.
                        form.AddMarkupContent(4, "<button type=\"submit\" class=\"btn btn-common\">Opslaan</button>\r\n");
                        form.OpenElement(5, "button");
                        form.AddAttribute(6, "type", "button");
                        form.AddAttribute(7, "class", "btn btn-border");
                        form.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                        form.AddContent(9, "Annuleren");
                        form.CloseElement();
                        form.CloseElement();
                    }));
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps the content in a form-group div with a label in front. The region lets each
        /// caller's fragment restart its own numbering.
        /// </summary>
        private static void AddFormGroup(RenderTreeBuilder builder, int sequence, string labelFor, string label, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.AddMarkupContent(2, $"<label for=\"{labelFor}\" class=\"control-label\">{label}</label>\r\n");
            builder.AddContent(3, content);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The value, setter and field expression must all point at the same property of p.
        /// InputSelect uses the expression to identify the field for validation, and the setter
        /// writes the parsed selection back.
        /// </summary>
        private void AddSelectGroup<T>(RenderTreeBuilder builder, int sequence, string labelFor, string label, string inputFor, T value, Action<T> setValue, Expression<Func<T>> field, string options)
        {
            AddFormGroup(builder, sequence, labelFor, label, input =>
            {
                input.OpenComponent<InputSelect<T>>(0);
                input.AddAttribute(1, "for", inputFor);
                input.AddAttribute(2, "class", "form-control");
                input.AddAttribute(3, "Value", value);
                input.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
                input.AddAttribute(5, "ValueExpression", field);
                input.AddAttribute(6, "ChildContent", (RenderFragment)(optionBuilder => optionBuilder.AddMarkupContent(0, options)));
                input.CloseComponent();
                AddValidationMessage(input, 7, field);
            });
        }

        /// <summary>
        /// TInput must derive from InputBase&lt;T&gt;, so the same helper builds text and number
        /// inputs. It differs from the select helper by adding a placeholder and no option content.
        /// </summary>
        private void AddInputGroup<TInput, T>(RenderTreeBuilder builder, int sequence, string labelFor, string label, string inputFor, string placeholder, T value, Action<T> setValue, Expression<Func<T>> field) where TInput : InputBase<T>
        {
            AddFormGroup(builder, sequence, labelFor, label, input =>
            {
                input.OpenComponent<TInput>(0);
                input.AddAttribute(1, "for", inputFor);
                input.AddAttribute(2, "class", "form-control");
                input.AddAttribute(3, "placeholder", placeholder);
                input.AddAttribute(4, "Value", value);
                input.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
                input.AddAttribute(6, "ValueExpression", field);
                input.CloseComponent();
                AddValidationMessage(input, 7, field);
            });
        }

        /// <summary>
        /// Uses both sequence and sequence + 1. Callers pass 7, which places these frames after the
        /// input component's 0 to 6 in the same fragment.
        /// </summary>
        private static void AddValidationMessage<T>(RenderTreeBuilder builder, int sequence, Expression<Func<T>> field)
        {
            builder.OpenComponent<ValidationMessage<T>>(sequence);
            builder.AddAttribute(sequence + 1, "For", field);
            builder.CloseComponent();
        }
    }
}
