/*
 * Renders an admin-only user management page from hand-written render-tree code, drawing every
 * value from state held by UsermanagerBase, such as the loaded user list, the selected user, the
 * new-user draft, notes, roles, flags and messages. BuildRenderTree lays out a search bar, filter
 * checkboxes and a user table, then two Bootstrap modals and three SfDialog popups. Row buttons
 * call base methods that load the selected user into aau and open a modal or dialog. The modals
 * and dialogs read aau, so that user must be loaded before they show anything. Most helpers wrap
 * their output in OpenRegion, so their sequence numbers restart at 0 and can be reused safely from
 * several call sites.
 */
using RennoLia.Shared;
using RennoLia.Shared.ApplicationUser;
using RennoLia.Client.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;

namespace RennoLia.Client.Pages.Beheer;

/// <summary>
/// Only users in the Admin role reach this page. The class holds markup only: it reads and writes
/// fields of UsermanagerBase and passes events to its methods.
/// </summary>
[Authorize(Roles = "Admin")]
[Route("/beheer/gebruikers")]
public class Usermanager : UsermanagerBase
{
    /// <summary>
    /// Sequence numbers 0 to 11 stay fixed for each call site, so the renderer can match frames
    /// across renders. The search bar and filters draw before the list loads, so search and refresh
    /// can run while "Loading..." shows.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Deelnemers</h2>\r\n    <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n\r\n\r\n");
        RenderRegion(builder, 1, RenderSearchBar);
        builder.AddMarkupContent(2, "\r\n");
        RenderRegion(builder, 3, RenderFilters);
        builder.AddMarkupContent(4, "\r\n<br>");
        // While usrList is null the method returns early, so the table, both modals and all three
        // dialogs are left out of the tree until the list has loaded.
        if (usrList == null)
        {
            builder.AddMarkupContent(5, "<p><em>Loading...</em></p>");
            return;
        }
        RenderRegion(builder, 6, RenderUserTable);
        // Both modals are plain markup shown by Bootstrap through the data-target attributes on
        // the row buttons, so their visibility is not tracked in component state.
        RenderModal(builder, 7, "userdetailsModal", "Deelnemer details", RenderDetailsBody, RenderDetailsFooter);
        RenderModal(builder, 8, "deluserModal", "Deelnemer verwijderen", RenderDeleteBody, RenderDeleteFooter);
        // Each dialog gets its Visible flag and a setter, which gives a two-way binding: when the
        // dialog closes itself it writes false back through the lambda.
        RenderDialog(builder, 9, IsMapviewerVisible, value => IsMapviewerVisible = value, CloseMap,
            "Deelnemer Locatie", RenderMapContent);
        RenderDialog(builder, 10, IsControleVerzoekVisible, value => IsControleVerzoekVisible = value, CloseControleVerzoek,
            "Deelnemer gegevens controleverzoek versturen", RenderControleVerzoekContent);
        // Passing null for onClose makes RenderDialog skip its onclose attribute, so closing the
        // add-user dialog only clears IsAddUserVisible.
        RenderDialog(builder, 11, IsAddUserVisible, value => IsAddUserVisible = value, null,
            "Gebruiker toevoegen", RenderAddUserContent);
    }

    /// <summary>
    /// The region gives the callback its own sequence scope, so every helper can number its frames
    /// from 0 while this call site keeps the one sequence number in the parent.
    /// </summary>
    private static void RenderRegion(RenderTreeBuilder builder, int sequence, Action<RenderTreeBuilder> render)
    {
        builder.OpenRegion(sequence);
        render(builder);
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a row with the search input, three icon buttons (search, refresh list, open the
    /// add-user dialog) and a second column that shows msg as text.
    /// </summary>
    private void RenderSearchBar(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "input-group col-md-5");
        builder.OpenElement(4, "input");
        builder.AddAttribute(5, "type", "text");
        builder.AddAttribute(6, "class", "form-control");
        builder.AddAttribute(7, "placeholder", "Zoeken voornaam, achternaam or e-mail");
        // CatchEnter gets every keydown on the input and decides in the base class which key
        // triggers a search.
        builder.AddAttribute(8, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, CatchEnter));
        // Compiled two-way binding: value goes out as a string and oninput writes it back on every
        // keystroke, so Enter (keydown, before change) searches for the text as typed.
        builder.AddAttribute(9, "value", BindConverter.FormatValue(SearchString));
        builder.AddAttribute(10, "oninput", EventCallback.Factory.CreateBinder(this, (string value) => SearchString = value, SearchString));
        // Tells the renderer that oninput alters "value" in the browser, so its stored copy stays
        // in step and a later render with the same value is not skipped wrongly.
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        // Buttons 11 to 13 each get their own region number, because every RenderIconButton call
        // reuses the same inner numbers 0 to 6.
        RenderIconButton(builder, 11, EventCallback.Factory.Create<MouseEventArgs>(this, SearchUsers), "fa fa-search");
        RenderIconButton(builder, 12, EventCallback.Factory.Create<MouseEventArgs>(this, GetUsers), "fa fa-refresh");
        RenderIconButton(builder, 13, EventCallback.Factory.Create<MouseEventArgs>(this, ShowAddUser), "fa fa-user");
        builder.CloseElement();
        builder.AddMarkupContent(14, "\r\n    ");
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "input-group col-md-7 text-align-center");
        builder.AddContent(17, msg);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The icon string is joined into raw markup rather than set as an attribute, so whatever class
    /// string a caller passes is written out as HTML.
    /// </summary>
    private static void RenderIconButton(RenderTreeBuilder builder, int sequence, EventCallback<MouseEventArgs> onClick, string icon)
    {
        builder.OpenRegion(sequence);
        builder.AddMarkupContent(0, "\r\n        ");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "input-group-append");
        builder.OpenElement(3, "button");
        builder.AddAttribute(4, "class", "btn btn-info");
        builder.AddAttribute(5, "onclick", onClick);
        builder.AddMarkupContent(6, "<i class=\"" + icon + "\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Two checkbox filters share one row. Each gets its own region sequence, 2 and 4, because
    /// RenderFilterCheckbox numbers its frames from 0.
    /// </summary>
    private void RenderFilters(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row row-cols-auto");
        // Each checkbox gets both a click handler and a change binder: the change binder sets the
        // flag, and the click handler runs the base-class filter method.
        RenderFilterCheckbox(builder, 2, showApprovals, value => showApprovals = value,
            () => { showOnlyApprovals(); }, "Show approvals");
        builder.AddMarkupContent(3, "\r\n    ");
        RenderFilterCheckbox(builder, 4, showExtraInfo, value => showExtraInfo = value,
            () => { showOnlyExtraInfo(); }, "Show only users with extra Info");
        builder.CloseElement();
    }

    /// <summary>
    /// The checked attribute, the onchange binder and SetUpdatesAttributeName work together as a
    /// compiled two-way bind on the given flag. The label is joined into raw markup, the same way
    /// as in RenderIconButton.
    /// </summary>
    private void RenderFilterCheckbox(RenderTreeBuilder builder, int sequence, bool isChecked, Action<bool> setValue, Action onClick, string label)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "input-group col-md-6");
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", "checkbox");
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(5, "checked", BindConverter.FormatValue(isChecked));
        builder.AddAttribute(6, "onchange", EventCallback.Factory.CreateBinder(this, setValue, isChecked));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();
        builder.AddMarkupContent(7, "\r\n        ");
        builder.AddMarkupContent(8, "<div class=\"input-group-append ml-2\">" + label + "</div>");
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Writes the header and then one row per user in usrList, which must be non-null here because
    /// BuildRenderTree returns before this call while the list is null.
    /// </summary>
    private void RenderUserTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "class", "table");
        builder.OpenElement(2, "thead");
        builder.OpenElement(3, "tr");
        builder.AddMarkupContent(4, "<th>Voornaam</th>\r\n                <th>Achternaam</th>\r\n                <th>E-mail</th>");
        // The fourth column switches between Extra Info and WhatsApp Groep through showExtraInfo.
        // RenderUserRow makes the same choice, so header and cells stay in step.
        builder.AddMarkupContent(5, showExtraInfo ? "<th>Extra Info</th>" : "<th>WhatsApp Groep</th>");
        builder.AddMarkupContent(6, "<th><i class=\"fa-brands fa-whatsapp\"></i></th>\r\n                <th>&nbsp;</th>\r\n                <th>&nbsp;</th>\r\n                <th>&nbsp;</th>\r\n                <th>&nbsp;</th>");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(7, "\r\n        ");
        builder.OpenElement(8, "tbody");
        // Every user is wrapped in the same region sequence 9, so the fixed numbers inside
        // RenderUserRow do not clash between rows. With no key set, rows are matched by position
        // from one render to the next.
        foreach (var user in usrList)
        {
            builder.OpenRegion(9);
            RenderUserRow(builder, user);
            builder.CloseRegion();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out nine cells: first name, last name, normalized e-mail, the switchable fourth column,
    /// the WhatsApp checkbox, and buttons for map, resync, details and delete. Every handler
    /// captures this row's user or its Id.
    /// </summary>
    private void RenderUserRow(RenderTreeBuilder builder, ApplicationUser user)
    {
        builder.OpenElement(0, "tr");
        builder.OpenElement(1, "td");
        builder.AddContent(2, user.FirstName);
        builder.CloseElement();
        builder.AddMarkupContent(3, "\r\n                    ");
        builder.OpenElement(4, "td");
        builder.AddContent(5, user.LastName);
        builder.CloseElement();
        builder.AddMarkupContent(6, "\r\n                    ");
        builder.OpenElement(7, "td");
        builder.AddContent(8, user.NormalizedEmail);
        builder.CloseElement();
        builder.OpenElement(9, "td");
        // Shows ExtraInfo when showExtraInfo is set and AlertGroepId otherwise. A null value
        // renders an empty cell.
        builder.AddContent(10, showExtraInfo ? user.ExtraInfo : user.AlertGroepId);
        builder.CloseElement();

        builder.OpenElement(11, "td");
        builder.AddAttribute(12, "align", "center");
        builder.OpenElement(13, "input");
        builder.AddAttribute(14, "type", "checkbox");
        // With no alert group id the checkbox is disabled and gets no click handler. The checked
        // binding still reflects JoinedWA, so it shows the stored state read-only.
        if (string.IsNullOrEmpty(user.AlertGroepId))
        {
            builder.AddAttribute(15, "disabled", true);
        }
        else
        {
            // The click handler exists only in the else branch, so the sequence numbers 15 and 16
            // never appear together. Each number stays tied to a single source position.
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { uJoinedWA(user); }));
        }
        builder.AddAttribute(17, "checked", BindConverter.FormatValue(user.JoinedWA));
        // The change binder writes the new checked state straight into this user object in
        // usrList. uJoinedWA, called from the click handler, receives the same object.
        builder.AddAttribute(18, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => user.JoinedWA = value, user.JoinedWA));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(19, "\r\n                    ");
        builder.OpenElement(20, "td");
        builder.OpenElement(21, "button");
        builder.AddAttribute(22, "class", "btn btn-border");
        builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ViewMap(user.Id); }));
        builder.AddContent(24, "Kaart");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(25, "\r\n                    ");
        builder.OpenElement(26, "td");
        builder.OpenElement(27, "a");
        // uResyncWA gets the whole user object, not only its Id, like uJoinedWA above.
        builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => uResyncWA(user)));
        builder.AddAttribute(29, "class", "btn btn-common");
        builder.AddAttribute(30, "role", "button");
        builder.AddContent(31, "Resync");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(32, "\r\n                    ");
        builder.OpenElement(33, "td");
        builder.OpenElement(34, "a");
        // data-toggle and data-target open the details modal in the browser, while onclick asks
        // ShowUserDetails to load that user into aau so the modal can show it.
        builder.AddAttribute(35, "data-toggle", "modal");
        builder.AddAttribute(36, "data-target", "#userdetailsModal");
        builder.AddAttribute(37, "class", "btn btn-common");
        builder.AddAttribute(38, "role", "button");
        builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowUserDetails(user.Id); }));
        builder.AddContent(40, "Details");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(41, "\r\n                    ");
        builder.OpenElement(42, "td");
        builder.OpenElement(43, "button");
        builder.AddAttribute(44, "class", "btn btn-common");
        // The delete button works the same way: Bootstrap opens deluserModal and DeleteConfirm
        // loads the user the modal describes. Deletion itself waits for the modal's footer button.
        builder.AddAttribute(45, "data-toggle", "modal");
        builder.AddAttribute(46, "data-target", "#deluserModal");
        builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { DeleteConfirm(user.Id); }));
        builder.AddContent(48, "Verwijderen");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds a Bootstrap modal with header, body and footer. The body and footer fragments run
    /// during this render, so they read whatever aau holds at that time. The title is joined into
    /// raw markup.
    /// </summary>
    private static void RenderModal(RenderTreeBuilder builder, int sequence, string id, string title, RenderFragment body, RenderFragment footer)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "modal fade");
        builder.AddAttribute(2, "id", id);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "modal-dialog");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "modal-content");
        builder.AddMarkupContent(7, "<div class=\"modal-header\"><h3 class=\"modal-title\">" + title + "</h3></div>\r\n                ");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "modal-body");
        builder.AddContent(10, body);
        builder.CloseElement();
        builder.AddMarkupContent(11, "\r\n                ");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "modal-footer");
        builder.AddContent(14, footer);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a label cell and one value cell with colspan 3. Together they fill the four columns
    /// of a pair row, which is label, value, label, value.
    /// </summary>
    private static void RenderWideRow(RenderTreeBuilder builder, int sequence, string label, object value)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddMarkupContent(1, "<th>" + label + "</th>\r\n                            ");
        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "colspan", "3");
        // The value is passed as object and rendered as text, so booleans appear as True or False
        // and a null value leaves the cell empty.
        builder.AddContent(4, value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Puts two label and value pairs in one row, four cells in all, which is the grid
    /// RenderWideRow spans.
    /// </summary>
    private static void RenderPairRow(RenderTreeBuilder builder, int sequence, string firstLabel, object firstValue, string secondLabel, object secondValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddMarkupContent(1, "<th>" + firstLabel + "</th>\r\n                            ");
        builder.OpenElement(2, "td");
        builder.AddContent(3, firstValue);
        builder.CloseElement();
        builder.AddMarkupContent(4, "\r\n                            <th>" + secondLabel + "</th>\r\n                            ");
        builder.OpenElement(5, "td");
        builder.AddContent(6, secondValue);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Both modals share these rows for the selected user. Name and street are joined with literal
    /// separators, so a user named Jan Smit on Dorpsstraat in Utrecht shows "Jan Smit" and
    /// "Dorpsstraat, Utrecht".
    /// </summary>
    private void RenderContactRows(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        RenderWideRow(builder, 0, "Naam", aau.FirstName + " " + aau.LastName);
        RenderWideRow(builder, 1, "E-mail", aau.NormalizedEmail);
        RenderWideRow(builder, 2, "Telefoon", aau.PhoneNumber);
        RenderPairRow(builder, 3, "Postcode", aau.PostCode, "Huisnummer", aau.HouseNumber);
        RenderWideRow(builder, 4, "Straat", aau.StreetName + ", " + aau.City);
        builder.CloseRegion();
    }

    /// <summary>
    /// Writes every note in usrNotes as its own paragraph in one wide cell. When usrNotes is null
    /// the row still renders, with an empty cell.
    /// </summary>
    private void RenderNotesRow(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddMarkupContent(1, "<th>Notes</th>\r\n                            ");
        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "colspan", "3");
        if (usrNotes != null)
        {
            foreach (UserNotes note in usrNotes)
            {
                // Sequence numbers 4 and 5 repeat for each note without a region or key, so notes
                // are matched by position when the list changes.
                builder.OpenElement(4, "p");
                builder.AddContent(5, note.note);
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// The details table shows contact rows, coordinates, e-mail flags, a role list, source, wijk
    /// and alert group, extra info and notes. Below it are buttons for a map link and a check
    /// request.
    /// </summary>
    private void RenderDetailsBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "class", "table");
        RenderContactRows(builder, 2);
        RenderPairRow(builder, 3, "Lat", aau.GeoLat, "Lon", aau.GeoLon);
        RenderPairRow(builder, 4, "E-mail bevestigd", aau.EmailConfirmed, "E-mails ontvangen", aau.ReceiveMails);

        builder.OpenElement(5, "tr");
        builder.AddMarkupContent(6, "<th>Rollen</th>\r\n                            ");
        builder.OpenElement(7, "td");
        builder.AddAttribute(8, "colspan", "3");
        // SfListView shows userRoles with checkboxes. The field settings name uRole properties as
        // strings, so RoleName supplies both id and text and Assigned supplies the checked state.
        builder.OpenComponent<SfListView<uRole>>(9);
        builder.AddAttribute(10, "DataSource", userRoles);
        builder.AddAttribute(11, "ShowCheckBox", true);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(fields =>
        {
            fields.OpenComponent<ListViewFieldSettings<uRole>>(0);
            fields.AddAttribute(1, "Id", "RoleName");
            fields.AddAttribute(2, "Text", "RoleName");
            fields.AddAttribute(3, "IsChecked", "Assigned");
            fields.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Sequence 13 follows the role row's frames 5 to 12, which keeps every sequence number in
        // this method distinct.
        RenderWideRow(builder, 13, "Bron", aau.Bron);
        RenderPairRow(builder, 14, "Wijk", aau.WijkId, "Alertgroep", aau.AlertGroepId);
        RenderWideRow(builder, 15, "Extra Info", aau.ExtraInfo);
        RenderNotesRow(builder, 16);
        builder.CloseElement();

        builder.AddMarkupContent(17, "\r\n                    ");
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "container text-center");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "row");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "col");
        builder.OpenElement(24, "a");
        builder.AddAttribute(25, "class", "btn btn-warning");
        // The map link opens in a new tab with the coordinates in the query string. For example,
        // lat 52.09 and lon 5.12 give /beheer/map?DefaultLat=52.09&DefaultLon=5.12&ZoomFactor=18.
        builder.AddAttribute(26, "href", "/beheer/map?DefaultLat=" + aau.GeoLat + "&DefaultLon=" + aau.GeoLon + "&ZoomFactor=18");
        builder.AddAttribute(27, "target", "_blank");
        builder.AddContent(28, "Kaart");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(29, "\r\n                            ");
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "col");
        builder.OpenElement(32, "button");
        builder.AddAttribute(33, "class", "btn btn-warning");
        // ControleVersoek runs on click, and data-dismiss closes the Bootstrap modal in the
        // browser at the same time.
        builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ControleVersoek));
        builder.AddAttribute(35, "data-dismiss", "modal");
        builder.AddContent(36, "Gegevens controle verzoek versturen");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderDetailsFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", "btn btn-warning");
        // The close button calls UpdateUser with the selected user's Id, so leaving the details
        // modal this way goes through the base-class update before the modal is dismissed.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateUser(aau.Id)));
        builder.AddAttribute(3, "data-dismiss", "modal");
        builder.AddContent(4, "Sluiten");
        builder.CloseElement();
    }

    /// <summary>
    /// Repeats most of the details table for review before deletion, leaving out coordinates and
    /// roles and adding a coordinator checkbox.
    /// </summary>
    private void RenderDeleteBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "class", "table");
        RenderContactRows(builder, 2);
        RenderPairRow(builder, 3, "E-mail bevestigd", aau.EmailConfirmed, "E-mails ontvangen", aau.ReceiveMails);

        builder.OpenElement(4, "tr");
        builder.AddMarkupContent(5, "<th>Coordinator</th>\r\n                            ");
        builder.OpenElement(6, "td");
        builder.OpenElement(7, "input");
        builder.AddAttribute(8, "type", "checkbox");
        builder.AddAttribute(9, "checked", BindConverter.FormatValue(aau.IsCoordinator));
        // The coordinator checkbox writes straight into aau.IsCoordinator. Nothing in this markup
        // saves that change on its own.
        builder.AddAttribute(10, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => aau.IsCoordinator = value, aau.IsCoordinator));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(11, "\r\n                            <th>Bron</th>\r\n                            ");
        builder.OpenElement(12, "td");
        builder.AddContent(13, aau.Bron);
        builder.CloseElement();
        builder.CloseElement();

        RenderPairRow(builder, 14, "Wijk", aau.WijkId, "Alertgroep", aau.AlertGroepId);
        RenderWideRow(builder, 15, "Extra Info", aau.ExtraInfo);
        RenderNotesRow(builder, 16);
        builder.CloseElement();
    }

    private void RenderDeleteFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", "btn btn-danger");
        // DeleteUser receives the Id of aau at click time, the user that DeleteConfirm loaded when
        // the modal was opened.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteUser(aau.Id)));
        builder.AddAttribute(3, "data-dismiss", "modal");
        builder.AddContent(4, "Gebruiker verwijderen");
        builder.CloseElement();
        builder.AddMarkupContent(5, "\r\n                    ");
        // The cancel button is static markup with no Blazor handler, so it only closes the modal
        // in the browser and leaves aau as it is.
        builder.AddMarkupContent(6, "<button class=\"btn btn-warning\" data-dismiss=\"modal\">Annuleren</button>");
    }

    /// <summary>
    /// Wraps content in a modal SfDialog 600 wide with a close icon. Visible and VisibleChanged
    /// form the two-way binding, and DialogTemplates supplies the header text and body.
    /// </summary>
    private void RenderDialog(RenderTreeBuilder builder, int sequence, bool visible, Action<bool> setVisible, Action onClose, string header, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<SfDialog>(0);
        builder.AddAttribute(1, "Width", "600");
        builder.AddAttribute(2, "ShowCloseIcon", true);
        // The onclose attribute is added only when a callback is given, so a null onClose leaves
        // the dialog with just the VisibleChanged write-back.
        if (onClose != null)
        {
            builder.AddAttribute(3, "onclose", EventCallback.Factory.Create(this, onClose));
        }
        builder.AddAttribute(4, "IsModal", true);
        builder.AddAttribute(5, "Visible", visible);
        builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, setVisible));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(templates =>
        {
            templates.OpenComponent<DialogTemplates>(0);
            // The header fragment captures the header string and renders it as text.
            templates.AddAttribute(1, "Header", (RenderFragment)(title => title.AddContent(0, header)));
            templates.AddAttribute(2, "Content", content);
            templates.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shows the selected user's coordinates in AAMapViewer at zoom factor 18, the same zoom used
    /// by the map link in the details modal.
    /// </summary>
    private void RenderMapContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AAMapViewer>(0);
        builder.AddAttribute(1, "DefaultLat", aau.GeoLat);
        builder.AddAttribute(2, "DefaultLon", aau.GeoLon);
        builder.AddAttribute(3, "ZoomFactor", "18");
        builder.CloseComponent();
    }

    private void RenderControleVerzoekContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // The cast to MarkupString makes ControleBericht render as raw HTML instead of escaped
        // text.
        builder.AddContent(1, (MarkupString)ControleBericht);
        builder.CloseElement();
        builder.AddMarkupContent(2, "\r\n                ");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "mt-2");
        builder.OpenElement(5, "button");
        builder.AddAttribute(6, "class", "btn btn-warning");
        // ControleVersoekVersturen sends the request. data-dismiss has the Bootstrap dismiss
        // attribute, which the SfDialog controls through its own Visible flag.
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ControleVersoekVersturen));
        builder.AddAttribute(8, "data-dismiss", "modal");
        builder.AddContent(9, "Verzoek versturen");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The form edits the draft user nau. adderrorcode appears in the label above the table, and
    /// addUser handles the add button.
    /// </summary>
    private void RenderAddUserContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        builder.AddContent(1, adderrorcode);
        builder.CloseElement();
        builder.AddMarkupContent(2, "\r\n\r\n                ");
        builder.OpenElement(3, "table");
        builder.AddAttribute(4, "class", "table");
        // Each field gets its own region sequence, 5 to 9, because RenderTextInputRow numbers its
        // frames from 0.
        RenderTextInputRow(builder, 5, "Voornaam", nau.FirstName, value => nau.FirstName = value);
        RenderTextInputRow(builder, 6, "Achternaam", nau.LastName, value => nau.LastName = value);
        RenderTextInputRow(builder, 7, "E-mail", nau.NormalizedEmail, value => nau.NormalizedEmail = value);
        RenderTextInputRow(builder, 8, "Telefoon", nau.PhoneNumber, value => nau.PhoneNumber = value);
        RenderTextInputRow(builder, 9, "Extra Info", nau.ExtraInfo, value => nau.ExtraInfo = value);
        builder.CloseElement();
        builder.AddMarkupContent(10, "\r\n                ");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "modal-footer");
        builder.OpenElement(13, "button");
        builder.AddAttribute(14, "class", "btn btn-danger");
        builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, addUser));
        builder.AddAttribute(16, "data-dismiss", "modal");
        builder.AddContent(17, "Gebruiker toevoegen");
        builder.CloseElement();
        builder.AddMarkupContent(18, "\r\n                    ");
        builder.OpenElement(19, "button");
        builder.AddAttribute(20, "class", "btn btn-warning");
        // The cancel button calls CloseAddUser. The dialog itself was opened through ShowAddUser
        // in the search bar.
        builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { CloseAddUser(); }));
        builder.AddAttribute(22, "data-dismiss", "modal");
        builder.AddContent(23, "Annuleren");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Binds a text input to one string property through its setter. Unlike the search box it uses
    /// onchange, so the value is written back when the browser raises change, not on every
    /// keystroke.
    /// </summary>
    private void RenderTextInputRow(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddMarkupContent(1, "<th>" + label + "</th>\r\n                        ");
        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "colspan", "3");
        builder.OpenElement(4, "input");
        builder.AddAttribute(5, "type", "text");
        builder.AddAttribute(6, "value", BindConverter.FormatValue(value));
        builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
