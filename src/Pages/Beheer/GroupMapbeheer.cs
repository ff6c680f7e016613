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

    /// <summary>
    /// Users outside the Admin role are refused by the router's authorization before this page
    /// renders.
    /// </summary>
    [Authorize(Roles = "Admin")]
    [Route("/beheer/groupmappings")]
    public class GroupMapbeheer : GroupMapbeheerBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">WA Group Adressen</h2>\r\n    <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n");
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "class", "row");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "col-4");
            __builder.AddMarkupContent(5, "\r\n        Showing ");
            // The numbers shown are numitems and the size of searchData, not amList. This count
            // shows correct figures only when those fields are kept in step with the filtered
            // list.
            __builder.AddContent(6, numitems.ToString());
            __builder.AddContent(7, " of ");
            __builder.AddContent(8, searchData.Count.ToString());
            __builder.AddMarkupContent(9, " entries\r\n    ");
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\r\n    ");
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "input-group col-4");
            __builder.OpenElement(13, "input");
            __builder.AddAttribute(14, "type", "text");
            __builder.AddAttribute(15, "class", "form-control");
            __builder.AddAttribute(16, "placeholder", "Straatnaam");
            // The filter runs on every key release, Enter included, and the search button calls
            // the same handler.
            __builder.AddAttribute(17, "onkeyup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<KeyboardEventArgs>(this, FilterMappings));
            __builder.AddAttribute(18, "value", BindConverter.FormatValue(SearchString));
            // The oninput binder updates SearchString on every keystroke. The input event fires
            // before keyup, so FilterMappings already sees the new text when the key is released.
            __builder.AddAttribute(19, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, __value => SearchString = __value, SearchString));
            // Tells the renderer that the browser changes the value attribute itself, so diffing
            // does not overwrite what the user is typing.
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
            __builder.AddMarkupContent(20, "\r\n        ");
            __builder.OpenElement(21, "div");
            __builder.AddAttribute(22, "class", "input-group-append");
            __builder.OpenElement(23, "button");
            __builder.AddAttribute(24, "class", "btn btn-info");
            __builder.AddAttribute(25, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, FilterMappings));
            __builder.AddMarkupContent(26, "<i class=\"fa fa-search\"></i>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(27, "\r\n    ");
            __builder.OpenElement(28, "div");
            __builder.AddAttribute(29, "class", "col-4");
            __builder.OpenElement(30, "button");
            __builder.AddAttribute(31, "class", "btn btn-info");
            __builder.AddAttribute(32, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, AddMapping));
            __builder.AddMarkupContent(33, "<i class=\"fa fa-plus\"></i>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(34, "\r\n<br>");
            // amList stays null until it is loaded. Until then only the loading text is shown, and
            // the table and all three dialogs are left out of the render tree completely.
            if (amList == null)
            {
                __builder.AddMarkupContent(35, "<p><em>Loading...</em></p>");
            }
            else
            {
                // The counter restarts on every render, so the row limit is applied from the first
                // row each time the table is rebuilt.
                x = 0;
                __builder.OpenElement(36, "table");
                __builder.AddAttribute(37, "class", "table");
                __builder.AddMarkupContent(38, "<thead><tr><th>Wijk</th>\r\n                <th>Alertgroep</th>\r\n                <th>Straatnaam</th>\r\n                <th></th>\r\n                <th></th></tr></thead>\r\n        ");
                __builder.OpenElement(39, "tbody");
                foreach (AddressMappings a in amList)
                {
                    __builder.OpenElement(40, "tr");
                    __builder.OpenElement(41, "td");
                    // The lookups run once per row on every render, so their cost grows with the
                    // number of rows shown.
                    __builder.AddContent(42, LookupWijkNaam(a.WijkId));
                    __builder.CloseElement();
                    __builder.AddMarkupContent(43, "\r\n                    ");
                    __builder.OpenElement(44, "td");
                    __builder.AddContent(45, LookupWaNaam(a.AlertGroepId));
                    __builder.CloseElement();
                    __builder.AddMarkupContent(46, "\r\n                    ");
                    __builder.OpenElement(47, "td");
                    // word-wrap anywhere lets long street lists that have no spaces break inside
                    // the fixed 400px column instead of widening the table.
                    __builder.AddAttribute(48, "style", "word-wrap: anywhere; width: 400px;");
                    __builder.AddContent(49, a.StraatNaam);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(50, "\r\n                    ");
                    __builder.OpenElement(51, "td");
                    __builder.OpenElement(52, "button");
                    __builder.AddAttribute(53, "class", "btn btn-border");
                    __builder.AddAttribute(54, "data-toggle", "modal");
                    __builder.AddAttribute(55, "data-target", "#editMappingModal");
                    // C# foreach gives each iteration its own copy of a, so each Bewerken button
                    // passes the MappingId of its own row and not the last one in the list.
                    __builder.AddAttribute(56, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => EditMapping(a.MappingId)));
                    __builder.AddContent(57, "Bewerken");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(58, "\r\n                    ");
                    __builder.OpenElement(59, "td");
                    __builder.OpenElement(60, "button");
                    __builder.AddAttribute(61, "class", "btn btn-border");
                    __builder.AddAttribute(62, "data-toggle", "modal");
                    __builder.AddAttribute(63, "data-target", "#deleteArtModal");
                    // This only records which mapping was chosen. The confirmation modal is opened
                    // separately on the browser side through data-toggle and data-target, and it
                    // does not wait for this handler.
                    __builder.AddAttribute(64, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteConfirm(a.MappingId)));
                    __builder.AddContent(65, "Verwijderen");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    // The limit is checked only after the row's tr has been closed, so the loop
                    // always stops on a complete row and never leaves an open element in the
                    // render tree.
                    if (x + 1 >= numitems) break;
                    x++;
                }
                __builder.CloseElement();
                __builder.CloseElement();
                // Sequence numbers are fixed literals so that Blazor can match elements between
                // renders. Inserting markup means continuing this numbering without reusing
                // values.
                __builder.OpenComponent<SfDialog>(66);
                __builder.AddAttribute(67, "Width", "600");
                __builder.AddAttribute(68, "ShowCloseIcon", true);
                __builder.AddAttribute(69, "IsModal", true);
                __builder.AddAttribute(70, "Visible", IsEditorVisible);
                // VisibleChanged writes back into IsEditorVisible. Closing the dialog with the
                // close icon therefore also clears the flag, and the next render does not reopen
                // it.
                __builder.AddAttribute(71, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => IsEditorVisible = __value, IsEditorVisible)));
                __builder.AddAttribute(72, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<DialogTemplates>(73);
                    __builder2.AddAttribute(74, "Header", (RenderFragment)((__builder3) => {
                        __builder3.AddContent(75, "Addressmapping bewerken");
                    }
                    ));
                    __builder2.AddAttribute(76, "Content", (RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<EditForm>(77);
                        // The edit and add forms both use the same am instance. Whichever dialog
                        // is open edits that one object, and any value left from an earlier action
                        // stays in the fields unless the handlers replace am.
                        __builder3.AddAttribute(78, "Model", am);
                        // UpdateMappingData runs only after DataAnnotationsValidator has accepted
                        // every field of am. Otherwise the validation messages under each field
                        // are shown and nothing is sent.
                        __builder3.AddAttribute(79, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, UpdateMappingData));
                        __builder3.AddAttribute(80, "ChildContent", (RenderFragment<EditContext>)((context) => {
                            return (__builder4) => {
                                __builder4.OpenComponent<DataAnnotationsValidator>(81);
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(82, "\r\n                    ");
                                __builder4.OpenElement(83, "div");
                                __builder4.AddAttribute(84, "class", "form-group");
                                __builder4.AddMarkupContent(85, "<label for=\"Wijk\" class=\"control-label\">Wijknaam</label>\r\n                         ");
                                // The InputSelect is typed on int, so the selected option's value
                                // text is parsed back into am.WijkId. Each option value has to be
                                // a wijkId for the select to match and parse correctly.
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_0(__builder4, 86, 87, "Wijk", 88, "form-control", 89, am.WijkId, 90, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => am.WijkId = __value, am.WijkId)), 91, () => am.WijkId, 92, (RenderFragment)((__builder5) => {
                                    // If wkList is empty, the select has no options and am.WijkId
                                    // keeps its current value.
                                    foreach (Wijken w in wkList)
                                    {
                                        __builder5.OpenElement(93, "option");
                                        __builder5.AddAttribute(94, "value", w.wijkId);
                                        __builder5.AddContent(95, w.wijkNaam);
                                        __builder5.CloseElement();
                                    }
                                }
                                ));
                                __builder4.AddMarkupContent(96, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_1(__builder4, 97, 98, () => am.WijkId);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(99, "\r\n                    ");
                                __builder4.OpenElement(100, "div");
                                __builder4.AddAttribute(101, "class", "form-group");
                                __builder4.AddMarkupContent(102, "<label for=\"AlertGroep\" class=\"control-label\">Alertgroep</label>\r\n                        ");
                                // The same binding rule applies here: each option value is a
                                // GroepId, and it is parsed into am.AlertGroepId.
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_2(__builder4, 103, 104, "AlertGroup", 105, "form-control", 106, am.AlertGroepId, 107, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => am.AlertGroepId = __value, am.AlertGroepId)), 108, () => am.AlertGroepId, 109, (RenderFragment)((__builder5) => {
                                    foreach (AlertGroepen ag in agList)
                                    {
                                        __builder5.OpenElement(110, "option");
                                        __builder5.AddAttribute(111, "value", ag.GroepId);
                                        __builder5.AddContent(112, ag.GroepNaam);
                                        __builder5.CloseElement();
                                    }
                                }
                                ));
                                __builder4.AddMarkupContent(113, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_3(__builder4, 114, 115, () => am.AlertGroepId);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(116, "\r\n                    ");
                                __builder4.OpenElement(117, "div");
                                __builder4.AddMarkupContent(118, "<label for=\"StraatNaam\" class=\"control-label\">Straatnaam</label><br>\r\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(119);
                                // A multiline box is used because a single mapping can hold a long
                                // street-name text.
                                __builder4.AddAttribute(120, "Multiline", true);
                                __builder4.AddAttribute(121, "Value", am.StraatNaam);
                                __builder4.AddAttribute(122, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => am.StraatNaam = __value, am.StraatNaam)));
                                // The ValueExpression ties the text box to am.StraatNaam. This
                                // lets the ValidationMessage below find the errors for this field
                                // in the EditContext.
                                __builder4.AddAttribute(123, "ValueExpression", (LambdaExpression)(() => am.StraatNaam));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(124, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_4(__builder4, 125, 126, () => am.StraatNaam);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(127, "\r\n                    <br>\r\n                    ");
                                __builder4.OpenElement(128, "div");
                                __builder4.AddAttribute(129, "class", "form-group");
                                __builder4.AddMarkupContent(130, "<button type=\"submit\" class=\"btn btn-common\">Opslaan</button>\r\n                        ");
                                // type="button", so cancelling does not also submit the form.
                                __builder4.OpenElement(131, "button");
                                __builder4.AddAttribute(132, "type", "button");
                                __builder4.AddAttribute(133, "class", "btn btn-border");
                                __builder4.AddAttribute(134, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                                __builder4.AddContent(135, "Annuleren");
                                __builder4.CloseElement();
                                __builder4.CloseElement();
                            }
                            ;
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                __builder.OpenComponent<SfDialog>(135);
                __builder.AddAttribute(136, "Width", "600");
                __builder.AddAttribute(137, "ShowCloseIcon", true);
                __builder.AddAttribute(138, "IsModal", true);
                __builder.AddAttribute(139, "Visible", IsAddEditorVisible);
                // The add dialog keeps its own flag, IsAddEditorVisible, so it can be shown and
                // hidden independently of the edit dialog.
                __builder.AddAttribute(140, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => IsAddEditorVisible = __value, IsAddEditorVisible)));
                __builder.AddAttribute(141, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<DialogTemplates>(142);
                    __builder2.AddAttribute(143, "Header", (RenderFragment)((__builder3) => {
                        __builder3.AddContent(144, "Addressmapping toevoegen");
                    }
                    ));
                    __builder2.AddAttribute(145, "Content", (RenderFragment)((__builder3) => {
                        __builder3.OpenElement(146, "label");
                        // adderrorcode is shown above the add form. Whatever the add handlers put
                        // there stays visible until they change it again.
                        __builder3.AddContent(147, adderrorcode);
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(148, "\r\n                ");
                        __builder3.OpenComponent<EditForm>(149);
                        __builder3.AddAttribute(150, "Model", am);
                        // AddMappingData only receives input that has passed validation, just like
                        // the update handler in the edit dialog.
                        __builder3.AddAttribute(151, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, AddMappingData));
                        __builder3.AddAttribute(152, "ChildContent", (RenderFragment<EditContext>)((context) => {
                            return (__builder4) => {
                                __builder4.OpenComponent<DataAnnotationsValidator>(153);
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(154, "\r\n                    ");
                                __builder4.OpenElement(155, "div");
                                __builder4.AddAttribute(156, "class", "form-group");
                                __builder4.AddMarkupContent(157, "<label for=\"Wijk\" class=\"control-label\">Wijknaam</label>\r\n                         ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_5(__builder4, 158, 159, "Wijk", 160, "form-control", 161, am.WijkId, 162, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => am.WijkId = __value, am.WijkId)), 163, () => am.WijkId, 164, (RenderFragment)((__builder5) => {
                                    foreach (Wijken w in wkList)
                                    {
                                        __builder5.OpenElement(165, "option");
                                        __builder5.AddAttribute(166, "value", w.wijkId);
                                        __builder5.AddContent(167, w.wijkNaam);
                                        __builder5.CloseElement();
                                    }
                                }
                                ));
                                __builder4.AddMarkupContent(168, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_6(__builder4, 169, 170, () => am.WijkId);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(171, "\r\n                    ");
                                __builder4.OpenElement(172, "div");
                                __builder4.AddAttribute(173, "class", "form-group");
                                __builder4.AddMarkupContent(174, "<label for=\"AlertGroep\" class=\"control-label\">Alertgroep</label>\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateInputSelect_7(__builder4, 175, 176, "AlertGroup", 177, "form-control", 178, am.AlertGroepId, 179, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => am.AlertGroepId = __value, am.AlertGroepId)), 180, () => am.AlertGroepId, 181, (RenderFragment)((__builder5) => {
                                    foreach (AlertGroepen ag in agList)
                                    {
                                        __builder5.OpenElement(182, "option");
                                        __builder5.AddAttribute(183, "value", ag.GroepId);
                                        __builder5.AddContent(184, ag.GroepNaam);
                                        __builder5.CloseElement();
                                    }
                                }
                                ));
                                __builder4.AddMarkupContent(185, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_8(__builder4, 186, 187, () => am.AlertGroepId);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(188, "\r\n                    ");
                                __builder4.OpenElement(189, "div");
                                __builder4.AddMarkupContent(190, "<label for=\"StraatNaam\" class=\"control-label\">Straatnaam</label><br>\r\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(191);
                                __builder4.AddAttribute(192, "Multiline", true);
                                __builder4.AddAttribute(193, "Value", am.StraatNaam);
                                __builder4.AddAttribute(194, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => am.StraatNaam = __value, am.StraatNaam)));
                                __builder4.AddAttribute(195, "ValueExpression", (LambdaExpression)(() => am.StraatNaam));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(196, "\r\n                        ");
                                __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer.TypeInference.CreateValidationMessage_9(__builder4, 197, 198, () => am.StraatNaam);
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(199, "\r\n                    <br>\r\n                    ");
                                __builder4.OpenElement(200, "div");
                                __builder4.AddAttribute(201, "class", "form-group");
                                __builder4.AddMarkupContent(202, "<button type=\"submit\" class=\"btn btn-common\">Toevoegen</button>\r\n                        ");
                                __builder4.OpenElement(203, "button");
                                __builder4.AddAttribute(204, "type", "button");
                                __builder4.AddAttribute(205, "class", "btn btn-border");
                                __builder4.AddAttribute(206, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                                __builder4.AddContent(207, "Annuleren");
                                __builder4.CloseElement();
                                __builder4.CloseElement();
                            }
                            ;
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                // This confirmation is a plain Bootstrap modal and not an SfDialog. Its visibility
                // is not held in component state, and data-dismiss is the only thing that closes
                // it.
                __builder.OpenElement(207, "div");
                __builder.AddAttribute(208, "class", "modal fade");
                __builder.AddAttribute(209, "id", "deleteArtModal");
                __builder.OpenElement(210, "div");
                __builder.AddAttribute(211, "class", "modal-dialog");
                __builder.OpenElement(212, "div");
                __builder.AddAttribute(213, "class", "modal-content");
                __builder.AddMarkupContent(214, "<div class=\"modal-body\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Delete group map entry?</h2></div>\r\n                ");
                __builder.OpenElement(215, "div");
                __builder.AddAttribute(216, "class", "modal-footer");
                __builder.OpenElement(217, "button");
                __builder.AddAttribute(218, "class", "btn btn-danger");
                // The id is read from am when YES is clicked, not from the row. That makes this
                // button depend on DeleteConfirm having loaded the chosen entry into am. The add
                // and edit dialogs also write to am, so using one of them in between changes which
                // id is sent.
                __builder.AddAttribute(219, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async () => await DeleteMapping(am.MappingId)));
                // The modal closes as soon as YES is clicked, while the deletion is still running
                // asynchronously. A slow or failing delete therefore gives no feedback in this
                // dialog.
                __builder.AddAttribute(220, "data-dismiss", "modal");
                __builder.AddContent(221, "YES");
                __builder.CloseElement();
                __builder.AddMarkupContent(222, "\r\n                    ");
                __builder.AddMarkupContent(223, "<button class=\"btn btn-warning\" data-dismiss=\"modal\">No</button>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
    }
}
