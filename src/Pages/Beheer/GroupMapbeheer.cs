/*
 * Renders an admin page that lists address mappings in a table with Wijk, Alertgroep and
 * Straatnaam columns, plus a search box, an add button, and edit and delete buttons on each row.
 * All data and handlers come from GroupMapbeheerBase: the list amList, the single working object
 * am, the lookup lists wkList and agList, and the flags that show the two dialogs. Row buttons
 * pass a MappingId to EditMapping or DeleteConfirm. The edit form, the add form and the delete
 * confirmation all read and write the same am. Until amList is set, only the header, the counter
 * and the search bar appear, with a loading note below them.
 */
namespace RennoLia.Client.Pages.Beheer
{
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Syncfusion.Blazor.Popups;
    using RennoLia.Shared;
    using Microsoft.AspNetCore.Components.Forms;
    using System.Linq.Expressions;

    [Authorize(Roles = "Admin")]
    [Route("/beheer/groupmappings")]
    public class GroupMapbeheer : GroupMapbeheerBase
    {
        /// <summary>
        /// Runs on every render of the page. The first integer in each builder call is the sequence
        /// number that Blazor's diff uses to match old frames with new ones, so these numbers are
        /// fixed literals and not counters. Changing them changes how updates are matched, even
        /// when the markup looks the same.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">WA Group Adressen</h2>\r\n    <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-4");
            // The counter reads numitems and searchData.Count at render time, so it shows their
            // state after the last handler ran. For example, numitems 10 and a searchData of 57
            // items renders "Showing 10 of 57 entries". numitems is also the limit on how many
            // table rows are drawn below.
            builder.AddMarkupContent(5, "\r\n        Showing ");
            builder.AddContent(6, numitems.ToString());
            builder.AddContent(7, " of ");
            builder.AddContent(8, searchData.Count.ToString());
            builder.AddMarkupContent(9, " entries\r\n    ");
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n    ");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "input-group col-4");
            builder.OpenElement(13, "input");
            builder.AddAttribute(14, "type", "text");
            builder.AddAttribute(15, "class", "form-control");
            builder.AddAttribute(16, "placeholder", "Straatnaam");
            // FilterMappings runs after each key is released. The input event fires before keyup,
            // so the oninput binder below has already stored the typed text in SearchString when
            // the filter runs.
            builder.AddAttribute(17, "onkeyup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<KeyboardEventArgs>(this, FilterMappings));
            builder.AddAttribute(18, "value", BindConverter.FormatValue(SearchString));
            builder.AddAttribute(19, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, value => SearchString = value, SearchString));
            // Marks "value" as the attribute that the oninput binder keeps in sync. The renderer
            // then treats the browser's current text as the value and does not overwrite it while
            // the user types.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(20, "\r\n        ");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "input-group-append");
            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "class", "btn btn-info");
            // The search button runs the same FilterMappings as typing does. It depends on
            // SearchString already holding the box's text through the oninput binding.
            builder.AddAttribute(25, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, FilterMappings));
            builder.AddMarkupContent(26, "<i class=\"fa fa-search\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(27, "\r\n    ");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "col-4");
            builder.OpenElement(30, "button");
            builder.AddAttribute(31, "class", "btn btn-info");
            // Calls AddMapping. The add dialog further down is only shown when IsAddEditorVisible
            // is true, so that flag controls whether the dialog opens.
            builder.AddAttribute(32, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, AddMapping));
            builder.AddMarkupContent(33, "<i class=\"fa fa-plus\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(34, "\r\n<br>");
            // A null amList means the data is not loaded yet. In that case the table, both dialogs
            // and the delete modal are left out completely. An empty but non-null list renders the
            // table header with no rows.
            if (amList == null)
            {
                builder.AddMarkupContent(35, "<p><em>Loading...</em></p>");
            }
            else
            {
                // rowIndex is a field and not a local, so it must be reset on every render.
                // Without the reset, a re-render would continue from the previous count and the
                // break below would end the table too early.
                rowIndex = 0;
                builder.OpenElement(36, "table");
                builder.AddAttribute(37, "class", "table");
                builder.AddMarkupContent(38, "<thead><tr><th>Wijk</th>\r\n                <th>Alertgroep</th>\r\n                <th>Straatnaam</th>\r\n                <th></th>\r\n                <th></th></tr></thead>\r\n        ");
                builder.OpenElement(39, "tbody");
                // Rows come straight from amList in its current order; this loop does no sorting
                // or filtering of its own.
                foreach (AddressMappings a in amList)
                {
                    builder.OpenElement(40, "tr");
                    builder.OpenElement(41, "td");
                    // The Wijk and Alertgroep cells show text returned by LookupWijkNaam and
                    // LookupWaNaam for the row's ids. The street cell adds StraatNaam as text
                    // content, so Blazor encodes it and does not treat it as markup.
                    builder.AddContent(42, LookupWijkNaam(a.WijkId));
                    builder.CloseElement();
                    builder.AddMarkupContent(43, "\r\n                    ");
                    builder.OpenElement(44, "td");
                    builder.AddContent(45, LookupWaNaam(a.AlertGroepId));
                    builder.CloseElement();
                    builder.AddMarkupContent(46, "\r\n                    ");
                    builder.OpenElement(47, "td");
                    // The fixed 400px width combined with word-wrap anywhere lets a long street
                    // value break inside words instead of widening the table.
                    builder.AddAttribute(48, "style", "word-wrap: anywhere; width: 400px;");
                    builder.AddContent(49, a.StraatNaam);
                    builder.CloseElement();
                    builder.AddMarkupContent(50, "\r\n                    ");
                    builder.OpenElement(51, "td");
                    builder.OpenElement(52, "button");
                    builder.AddAttribute(53, "class", "btn btn-border");
                    builder.AddAttribute(54, "data-toggle", "modal");
                    builder.AddAttribute(55, "data-target", "#editMappingModal");
                    // In C# each foreach pass gets its own a, so every button's lambda keeps its
                    // own row. Clicking the third row's button passes the third mapping's
                    // MappingId. data-toggle and data-target are Bootstrap attributes that open
                    // the element with the matching id.
                    builder.AddAttribute(56, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => EditMapping(a.MappingId)));
                    builder.AddContent(57, "Bewerken");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(58, "\r\n                    ");
                    builder.OpenElement(59, "td");
                    builder.OpenElement(60, "button");
                    builder.AddAttribute(61, "class", "btn btn-border");
                    builder.AddAttribute(62, "data-toggle", "modal");
                    builder.AddAttribute(63, "data-target", "#deleteArtModal");
                    // Passes the row's id to DeleteConfirm, while the Bootstrap attributes open
                    // the deleteArtModal div that is rendered at the end of this method.
                    builder.AddAttribute(64, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteConfirm(a.MappingId)));
                    builder.AddContent(65, "Verwijderen");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    // The check comes after the row is drawn. With numitems 3: row 1 gives 1>=3
                    // false and rowIndex becomes 1; row 2 gives 2>=3 false and rowIndex becomes 2;
                    // row 3 gives 3>=3 true and the loop breaks. So at most numitems rows appear,
                    // but a numitems of 0 still shows the first row.
                    if (rowIndex + 1 >= numitems) break;
                    rowIndex++;
                }
                builder.CloseElement();
                builder.CloseElement();
                // The edit dialog is a modal SfDialog. It is always part of the tree once the data
                // is loaded, and IsEditorVisible decides whether it is shown.
                builder.OpenComponent<SfDialog>(66);
                builder.AddAttribute(67, "Width", "600");
                builder.AddAttribute(68, "ShowCloseIcon", true);
                builder.AddAttribute(69, "IsModal", true);
                builder.AddAttribute(70, "Visible", IsEditorVisible);
                // When the dialog changes its own visibility, for example through the close icon,
                // this writes the new value back into IsEditorVisible. Without it, the next render
                // would pass the old true and show the dialog again.
                builder.AddAttribute(71, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => IsEditorVisible = value, IsEditorVisible)));
                builder.AddAttribute(72, "ChildContent", (RenderFragment)((dialog) => {
                    dialog.OpenComponent<DialogTemplates>(73);
                    dialog.AddAttribute(74, "Header", (RenderFragment)((header) => {
                        header.AddContent(75, "Addressmapping bewerken");
                    }
                    ));
                    dialog.AddAttribute(76, "Content", (RenderFragment)((content) => {
                        content.OpenComponent<EditForm>(77);
                        // EditForm builds its EditContext around am. The add dialog binds the same
                        // object, so a value entered in one form is still in am when the other
                        // form opens.
                        content.AddAttribute(78, "Model", am);
                        // UpdateMappingData runs only when validation finds no errors. An invalid
                        // submit leaves the dialog open and shows the messages next to the fields.
                        content.AddAttribute(79, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, UpdateMappingData));
                        content.AddAttribute(80, "ChildContent", (RenderFragment<EditContext>)((context) => {
                            return (form) => {
                                // Checks am against its data-annotation attributes on submit and
                                // as fields change, and feeds the results to the ValidationMessage
                                // components below.
                                form.OpenComponent<DataAnnotationsValidator>(81);
                                form.CloseComponent();
                                form.AddMarkupContent(82, "\r\n                    ");
                                form.OpenElement(83, "div");
                                form.AddAttribute(84, "class", "form-group");
                                form.AddMarkupContent(85, "<label for=\"Wijk\" class=\"control-label\">Wijknaam</label>\r\n                         ");
                                // Binds an int through InputSelect: the text of the chosen option
                                // is parsed back to an int and stored in am.WijkId. The expression
                                // () => am.WijkId tells the EditContext which field this is, for
                                // validation and for its state CSS classes.
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_0(form, 86, 87, "Wijk", 88, "form-control", 89, am.WijkId, 90, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => am.WijkId = value, am.WijkId)), 91, () => am.WijkId, 92, (RenderFragment)((options) => {
                                    foreach (Wijken w in wkList)
                                    {
                                        options.OpenElement(93, "option");
                                        // Each option's value is the wijkId and its text is the
                                        // wijkNaam, so the user picks by name and the id is
                                        // stored. If wkList is empty, the select has no options.
                                        options.AddAttribute(94, "value", w.wijkId);
                                        options.AddContent(95, w.wijkNaam);
                                        options.CloseElement();
                                    }
                                }
                                ));
                                form.AddMarkupContent(96, "\r\n                        ");
                                // Shows only the messages tied to am.WijkId, because it is matched
                                // by the same field expression that the select uses.
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_1(form, 97, 98, () => am.WijkId);
                                form.CloseElement();
                                form.AddMarkupContent(99, "\r\n                    ");
                                form.OpenElement(100, "div");
                                form.AddAttribute(101, "class", "form-group");
                                form.AddMarkupContent(102, "<label for=\"AlertGroep\" class=\"control-label\">Alertgroep</label>\r\n                        ");
                                // Uses the same int-select pattern for AlertGroepId, with its
                                // options filled from agList (GroepId as the value, GroepNaam as
                                // the text).
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_2(form, 103, 104, "AlertGroup", 105, "form-control", 106, am.AlertGroepId, 107, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => am.AlertGroepId = value, am.AlertGroepId)), 108, () => am.AlertGroepId, 109, (RenderFragment)((options) => {
                                    foreach (AlertGroepen ag in agList)
                                    {
                                        options.OpenElement(110, "option");
                                        options.AddAttribute(111, "value", ag.GroepId);
                                        options.AddContent(112, ag.GroepNaam);
                                        options.CloseElement();
                                    }
                                }
                                ));
                                form.AddMarkupContent(113, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_3(form, 114, 115, () => am.AlertGroepId);
                                form.CloseElement();
                                form.AddMarkupContent(116, "\r\n                    ");
                                form.OpenElement(117, "div");
                                form.AddMarkupContent(118, "<label for=\"StraatNaam\" class=\"control-label\">Straatnaam</label><br>\r\n                        ");
                                // A multiline Syncfusion text box for StraatNaam. ValueChanged
                                // writes typed text back into am, and ValueExpression lets the box
                                // report its field to the EditContext so that the
                                // ValidationMessage below can match it.
                                form.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(119);
                                form.AddAttribute(120, "Multiline", true);
                                form.AddAttribute(121, "Value", am.StraatNaam);
                                form.AddAttribute(122, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => am.StraatNaam = value, am.StraatNaam)));
                                form.AddAttribute(123, "ValueExpression", (LambdaExpression)(() => am.StraatNaam));
                                form.CloseComponent();
                                form.AddMarkupContent(124, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_4(form, 125, 126, () => am.StraatNaam);
                                form.CloseElement();
                                form.AddMarkupContent(127, "\r\n                    <br>\r\n                    ");
                                form.OpenElement(128, "div");
                                form.AddAttribute(129, "class", "form-group");
                                // This submit button makes EditForm run validation first, then
                                // call OnValidSubmit only if there are no errors.
                                form.AddMarkupContent(130, "<button type=\"submit\" class=\"btn btn-common\">Opslaan</button>\r\n                        ");
                                // type="button", so cancelling does not also submit the form.
                                form.OpenElement(131, "button");
                                form.AddAttribute(132, "type", "button");
                                form.AddAttribute(133, "class", "btn btn-border");
                                form.AddAttribute(134, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                                form.AddContent(135, "Annuleren");
                                form.CloseElement();
                                form.CloseElement();
                            }
                            ;
                        }
                        ));
                        content.CloseComponent();
                    }
                    ));
                    dialog.CloseComponent();
                }
                ));
                builder.CloseComponent();
                // Same layout as the edit dialog, but it has its own flag IsAddEditorVisible and
                // submits to AddMappingData instead of UpdateMappingData.
                builder.OpenComponent<SfDialog>(135);
                builder.AddAttribute(136, "Width", "600");
                builder.AddAttribute(137, "ShowCloseIcon", true);
                builder.AddAttribute(138, "IsModal", true);
                builder.AddAttribute(139, "Visible", IsAddEditorVisible);
                builder.AddAttribute(140, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => IsAddEditorVisible = value, IsAddEditorVisible)));
                builder.AddAttribute(141, "ChildContent", (RenderFragment)((dialog) => {
                    dialog.OpenComponent<DialogTemplates>(142);
                    dialog.AddAttribute(143, "Header", (RenderFragment)((header) => {
                        header.AddContent(144, "Addressmapping toevoegen");
                    }
                    ));
                    dialog.AddAttribute(145, "Content", (RenderFragment)((content) => {
                        content.OpenElement(146, "label");
                        // adderrorcode is shown above the form as plain label text. A null value
                        // renders nothing, so the label is then empty.
                        content.AddContent(147, adderrorcode);
                        content.CloseElement();
                        content.AddMarkupContent(148, "\r\n                ");
                        content.OpenComponent<EditForm>(149);
                        // This form also uses am as its model, so the add and edit dialogs share
                        // one object and its validation rules.
                        content.AddAttribute(150, "Model", am);
                        content.AddAttribute(151, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, AddMappingData));
                        content.AddAttribute(152, "ChildContent", (RenderFragment<EditContext>)((context) => {
                            return (form) => {
                                form.OpenComponent<DataAnnotationsValidator>(153);
                                form.CloseComponent();
                                form.AddMarkupContent(154, "\r\n                    ");
                                form.OpenElement(155, "div");
                                form.AddAttribute(156, "class", "form-group");
                                form.AddMarkupContent(157, "<label for=\"Wijk\" class=\"control-label\">Wijknaam</label>\r\n                         ");
                                // These fields are the same as in the edit form: Wijk and
                                // Alertgroep ids chosen from wkList and agList, and StraatNaam
                                // from a multiline text box.
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_5(form, 158, 159, "Wijk", 160, "form-control", 161, am.WijkId, 162, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => am.WijkId = value, am.WijkId)), 163, () => am.WijkId, 164, (RenderFragment)((options) => {
                                    foreach (Wijken w in wkList)
                                    {
                                        options.OpenElement(165, "option");
                                        options.AddAttribute(166, "value", w.wijkId);
                                        options.AddContent(167, w.wijkNaam);
                                        options.CloseElement();
                                    }
                                }
                                ));
                                form.AddMarkupContent(168, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_6(form, 169, 170, () => am.WijkId);
                                form.CloseElement();
                                form.AddMarkupContent(171, "\r\n                    ");
                                form.OpenElement(172, "div");
                                form.AddAttribute(173, "class", "form-group");
                                form.AddMarkupContent(174, "<label for=\"AlertGroep\" class=\"control-label\">Alertgroep</label>\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_7(form, 175, 176, "AlertGroup", 177, "form-control", 178, am.AlertGroepId, 179, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => am.AlertGroepId = value, am.AlertGroepId)), 180, () => am.AlertGroepId, 181, (RenderFragment)((options) => {
                                    foreach (AlertGroepen ag in agList)
                                    {
                                        options.OpenElement(182, "option");
                                        options.AddAttribute(183, "value", ag.GroepId);
                                        options.AddContent(184, ag.GroepNaam);
                                        options.CloseElement();
                                    }
                                }
                                ));
                                form.AddMarkupContent(185, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_8(form, 186, 187, () => am.AlertGroepId);
                                form.CloseElement();
                                form.AddMarkupContent(188, "\r\n                    ");
                                form.OpenElement(189, "div");
                                form.AddMarkupContent(190, "<label for=\"StraatNaam\" class=\"control-label\">Straatnaam</label><br>\r\n                        ");
                                form.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(191);
                                form.AddAttribute(192, "Multiline", true);
                                form.AddAttribute(193, "Value", am.StraatNaam);
                                form.AddAttribute(194, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => am.StraatNaam = value, am.StraatNaam)));
                                form.AddAttribute(195, "ValueExpression", (LambdaExpression)(() => am.StraatNaam));
                                form.CloseComponent();
                                form.AddMarkupContent(196, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_9(form, 197, 198, () => am.StraatNaam);
                                form.CloseElement();
                                form.AddMarkupContent(199, "\r\n                    <br>\r\n                    ");
                                form.OpenElement(200, "div");
                                form.AddAttribute(201, "class", "form-group");
                                form.AddMarkupContent(202, "<button type=\"submit\" class=\"btn btn-common\">Toevoegen</button>\r\n                        ");
                                form.OpenElement(203, "button");
                                form.AddAttribute(204, "type", "button");
                                form.AddAttribute(205, "class", "btn btn-border");
                                // Both dialogs' cancel buttons call the same CancelClick, which
                                // must handle whichever dialog is open.
                                form.AddAttribute(206, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                                form.AddContent(207, "Annuleren");
                                form.CloseElement();
                                form.CloseElement();
                            }
                            ;
                        }
                        ));
                        content.CloseComponent();
                    }
                    ));
                    dialog.CloseComponent();
                }
                ));
                builder.CloseComponent();
                // A Bootstrap modal that stays hidden through "modal fade" until a row's
                // Verwijderen button opens it through data-target. It is only in the markup once
                // amList has loaded.
                builder.OpenElement(207, "div");
                builder.AddAttribute(208, "class", "modal fade");
                builder.AddAttribute(209, "id", "deleteArtModal");
                builder.OpenElement(210, "div");
                builder.AddAttribute(211, "class", "modal-dialog");
                builder.OpenElement(212, "div");
                builder.AddAttribute(213, "class", "modal-content");
                builder.AddMarkupContent(214, "<div class=\"modal-body\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Delete group map entry?</h2></div>\r\n                ");
                builder.OpenElement(215, "div");
                builder.AddAttribute(216, "class", "modal-footer");
                builder.OpenElement(217, "button");
                builder.AddAttribute(218, "class", "btn btn-danger");
                // The id is read from am.MappingId when YES is clicked, not from the row. So which
                // mapping gets deleted depends on what am holds at that moment. data-dismiss
                // closes the modal at the same time as the handler runs.
                builder.AddAttribute(219, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async () => await DeleteMapping(am.MappingId)));
                builder.AddAttribute(220, "data-dismiss", "modal");
                builder.AddContent(221, "YES");
                builder.CloseElement();
                builder.AddMarkupContent(222, "\r\n                    ");
                // No only closes the modal through data-dismiss. It has no Blazor handler, so no
                // component state changes.
                builder.AddMarkupContent(223, "<button class=\"btn btn-warning\" data-dismiss=\"modal\">No</button>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
