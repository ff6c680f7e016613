/*
 * Renders the admin form that creates or edits an article by building the Blazor render tree
 * directly. The page's state and actions are inherited from AddArticleBase: the article being
 * edited (art), the teaser file list (tfiles), the editor toolbar items (Tools), and the
 * SaveArticle, Cancel and SuccessHandler callbacks. BuildRenderTree wraps everything in an
 * EditForm bound to art. The form holds a nine-column article column and a three-column column for
 * the teaser and settings. Every input gets its two-way binding from AddBinding and its error text
 * from AddValidationMessage, so the data annotations validator checks each field before
 * SaveArticle runs.
 */
using System.Linq.Expressions;
using RennoLia.Shared.Articles;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;

namespace RennoLia.Client.Pages.Beheer;

/// <summary>
/// Only users in the Admin role can open the page. The edit route's int constraint means a path
/// such as /beheer/editarticle/abc matches neither route.
/// </summary>
[Authorize(Roles = "Admin")]
[Route("/beheer/addarticle")]
[Route("/beheer/editarticle/{artID:int}")]
public class AddArticle : AddArticleBase
{
    /// <summary>
    /// Added as a valueless attribute to every element and markup string emitted here, including
    /// the style tag, so new elements should carry it too.
    /// </summary>
    private const string Scope = "b-g9gvmdvebo";
    /// <summary>
    /// Prefix joined with a bare file name to form an image URL, e.g. "a.jpg" becomes
    /// "/images/teasers/a.jpg".
    /// </summary>
    private const string TeaserFolder = "/images/teasers/";

    private const string HeaderMarkup =
        "<div class=\"section-header text-center\" b-g9gvmdvebo>" +
        "<h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\" b-g9gvmdvebo>Artikel aanmaken</h2>" +
        " <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\" b-g9gvmdvebo></div></div>";

    /// <summary>
    /// The .timage rule sets the 100px width of the thumbnails drawn by the dropdown item template.
    /// </summary>
    private const string StyleMarkup =
        "<style b-g9gvmdvebo>\r\n" +
        "    .timage {\r\n" +
        "        width: 100px;\r\n" +
        "        margin-bottom: 10px;\r\n" +
        "    }\r\n" +
        "</style>";

    /// <summary>
    /// Each call site has a fixed sequence number so the renderer can diff successive renders, so
    /// numbers must not be reused or computed differently between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, HeaderMarkup);
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "container");
        builder.AddAttribute(3, Scope);
        builder.OpenComponent<EditForm>(4);
        // EditForm needs a Model, so art must not be null by the time the page renders.
        builder.AddAttribute(5, "Model", art);
        // SaveArticle runs only after validation of art passes; an invalid submit shows the
        // validation messages instead.
        builder.AddAttribute(6, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveArticle));
        // The EditContext argument is not used; the method group BuildFormContent itself becomes
        // the form's render fragment.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(8, StyleMarkup);
    }

    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "row");
        builder.AddAttribute(12, Scope);
        BuildArticleColumn(builder);
        BuildTeaserColumn(builder);
        builder.CloseElement();
    }

    private void BuildArticleColumn(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "col-md-9");
        builder.AddAttribute(22, Scope);
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "row jumbotron-fluid");
        builder.AddAttribute(25, Scope);
        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "col-md-12");
        builder.AddAttribute(28, Scope);

        // Placed inside the EditForm so it attaches to the form's EditContext and checks art
        // against its data annotation attributes.
        builder.OpenComponent<DataAnnotationsValidator>(29);
        builder.CloseComponent();

        // Titel
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "form-group");
        builder.AddAttribute(32, Scope);
        builder.AddMarkupContent(33, $"<label for=\"Title\" class=\"control-label\" {Scope}>Titel</label>");
        builder.OpenComponent<InputText>(34);
        builder.AddAttribute(35, "for", "Title");
        builder.AddAttribute(36, "class", "form-control");
        builder.AddAttribute(37, "placeholder", "Artikel titel");
        // AddBinding takes three sequence numbers (38 to 40), which is why the validation message
        // starts at 41.
        AddBinding(builder, 38, "Value", art.Title, value => art.Title = value, () => art.Title);
        builder.CloseComponent();
        AddValidationMessage(builder, 41, () => art.Title);
        builder.CloseElement();

        // Introductie
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "form-group");
        builder.AddAttribute(47, Scope);
        builder.AddMarkupContent(48, $"<label for=\"Intro\" class=\"control-label\" {Scope}>Introductie text</label>");
        builder.OpenComponent<SfTextBox>(49);
        builder.AddAttribute(50, "Multiline", true);
        AddBinding(builder, 51, "Value", art.Intro, value => art.Intro = value, () => art.Intro);
        builder.CloseComponent();
        AddValidationMessage(builder, 54, () => art.Intro);
        builder.CloseElement();

        // Artikel body
        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", "form-group");
        builder.AddAttribute(62, Scope);
        builder.AddMarkupContent(63, $"<label for=\"Maintext\" class=\"control-label\" {Scope}>Artikel body</label>");
        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "class", "control-section");
        builder.AddAttribute(66, Scope);
        builder.OpenElement(67, "div");
        builder.AddAttribute(68, "class", "control-wrapper");
        builder.AddAttribute(69, Scope);
        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class");
        builder.AddAttribute(72, Scope);
        // HTML mode stores the body as markup in art.Maintext. Images inserted from the editor are
        // posted to api/Article/SaveImage with /images/ as their path.
        builder.OpenComponent<SfRichTextEditor>(73);
        builder.AddAttribute(74, "EnableHtmlSanitizer", false);
        builder.AddAttribute(75, "ShowCharCount", true);
        builder.AddAttribute(76, "AutoSaveOnIdle", true);
        builder.AddAttribute(77, "Height", "400px");
        builder.AddAttribute(78, "EnableResize", true);
        builder.AddAttribute(79, "EditorMode", EditorMode.HTML);
        AddBinding(builder, 80, "Value", art.Maintext, value => art.Maintext = value, () => art.Maintext);
        builder.AddAttribute(83, "ChildContent", (RenderFragment)(editor =>
        {
            editor.OpenComponent<RichTextEditorImageSettings>(84);
            editor.AddAttribute(85, "SaveUrl", "api/Article/SaveImage");
            editor.AddAttribute(86, "Path", "/images/");
            editor.CloseComponent();
            editor.OpenComponent<RichTextEditorToolbarSettings>(87);
            editor.AddAttribute(88, "Items", Tools);
            editor.AddAttribute(89, "Type", ToolbarType.MultiRow);
            editor.CloseComponent();
        }));
        builder.CloseComponent();
        // Closes the three wrapper divs in reverse order, so the validation message lands inside
        // the form group but outside the editor wrappers.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        AddValidationMessage(builder, 90, () => art.Maintext);
        builder.CloseElement();

        // Closes the col-md-12, row and col-md-9 divs opened at the top, keeping open and close
        // calls balanced.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildTeaserColumn(RenderTreeBuilder builder)
    {
        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", "col-md-3");
        builder.AddAttribute(102, Scope);

        // Teaser plaatje
        builder.OpenElement(103, "div");
        builder.AddAttribute(104, "class", "form-group");
        builder.AddAttribute(105, Scope);
        builder.AddMarkupContent(106, $"<label for=\"TeaserImage\" class=\"control-label\" {Scope}>Teaser plaatje</label>");
        builder.OpenElement(107, "div");
        builder.AddAttribute(108, Scope);
        builder.OpenElement(109, "img");
        builder.AddAttribute(110, "class", "img-fluid rounded float-left mx-auto d-block");
        builder.AddAttribute(111, "width", "300");
        // Preview of the current teaser; when TeaserImage is null the concatenation yields just
        // "/images/teasers/".
        builder.AddAttribute(112, "src", TeaserFolder + art.TeaserImage);
        builder.AddAttribute(113, "alt");
        builder.AddAttribute(114, Scope);
        builder.CloseElement();
        builder.CloseElement();

        // Values are strings and items are TeaserFile objects. Picking an item writes its file
        // name into art.TeaserImage, and the re-render that follows updates the preview above.
        builder.OpenComponent<SfDropDownList<string, TeaserFile>>(115);
        builder.AddAttribute(116, "Placeholder", "Plaatje selecteren");
        builder.AddAttribute(117, "DataSource", tfiles);
        AddBinding(builder, 118, "Value", art.TeaserImage, value => art.TeaserImage = value, () => art.TeaserImage);
        builder.AddAttribute(121, "ChildContent", (RenderFragment)(dropdown =>
        {
            dropdown.OpenComponent<DropDownListFieldSettings>(122);
            // Both the stored value and the shown text map to each item's filename field.
            dropdown.AddAttribute(123, "Value", "filename");
            dropdown.AddAttribute(124, "Text", "filename");
            dropdown.CloseComponent();
            dropdown.OpenComponent<DropDownListTemplates<TeaserFile>>(125);
            // Each list entry shows a 100px thumbnail followed by the file name.
            dropdown.AddAttribute(126, "ItemTemplate", (RenderFragment<TeaserFile>)(teaser => item =>
            {
                item.OpenElement(127, "span");
                item.AddAttribute(128, Scope);
                item.OpenElement(129, "span");
                item.AddAttribute(130, Scope);
                item.OpenElement(131, "img");
                item.AddAttribute(132, "class", "timage");
                item.AddAttribute(133, "src", TeaserFolder + teaser.filename);
                item.AddAttribute(134, "alt", teaser.filename);
                item.AddAttribute(135, Scope);
                item.CloseElement();
                item.CloseElement();
                item.OpenElement(136, "span");
                item.AddAttribute(137, "class", "tfile");
                item.AddAttribute(138, Scope);
                item.AddContent(139, teaser.filename);
                item.CloseElement();
                item.CloseElement();
            }));
            dropdown.CloseComponent();
        }));
        builder.CloseComponent();

        // Sends a single file to the teaser endpoint as soon as it is chosen. A successful upload
        // is routed to SuccessHandler.
        builder.OpenComponent<SfUploader>(140);
        builder.AddAttribute(141, "ID", "UploadFiles");
        builder.AddAttribute(142, "AutoUpload", true);
        builder.AddAttribute(143, "AllowMultiple", false);
        builder.AddAttribute(144, "ChildContent", (RenderFragment)(uploader =>
        {
            uploader.OpenComponent<UploaderAsyncSettings>(145);
            uploader.AddAttribute(146, "SaveUrl", "/api/Article/SaveTeaser");
            uploader.AddAttribute(147, "RemoveUrl", "api/Article/Remove");
            uploader.CloseComponent();
            uploader.OpenComponent<UploaderEvents>(148);
            uploader.AddAttribute(149, "Success", EventCallback.Factory.Create<SuccessEventArgs>(this, SuccessHandler));
            uploader.CloseComponent();
        }));
        builder.CloseComponent();

        // One message covers the teaser field, whether it was set through the dropdown or by an
        // upload.
        AddValidationMessage(builder, 150, () => art.TeaserImage);
        builder.CloseElement();

        // Pinned
        builder.OpenElement(155, "div");
        builder.AddAttribute(156, "class", "form-group");
        builder.AddAttribute(157, Scope);
        builder.AddMarkupContent(158, $"<label for=\"Pinned\" class=\"control-label\" {Scope}>Pinned</label>");
        // The checkbox binds through Checked rather than Value, so the binding triple is Checked,
        // CheckedChanged and CheckedExpression.
        builder.OpenComponent<SfCheckBox<bool>>(159);
        AddBinding(builder, 160, "Checked", art.Pinned, value => art.Pinned = value, () => art.Pinned);
        builder.CloseComponent();
        builder.CloseElement();

        // Publish
        builder.OpenElement(165, "div");
        builder.AddAttribute(166, "class", "form-group");
        builder.AddAttribute(167, Scope);
        builder.AddMarkupContent(168, $"<label for=\"Publish\" class=\"control-label\" {Scope}>Publish</label>");
        builder.OpenComponent<SfCheckBox<bool>>(169);
        AddBinding(builder, 170, "Checked", art.Publish, value => art.Publish = value, () => art.Publish);
        builder.CloseComponent();
        builder.CloseElement();

        // Knoppen
        builder.OpenElement(175, "div");
        builder.AddAttribute(176, "class", "form-group");
        builder.AddAttribute(177, Scope);
        // A plain submit button, so clicking it makes the EditForm validate and, if valid, call
        // SaveArticle.
        builder.AddMarkupContent(178, $"<button type=\"submit\" class=\"btn btn-common\" {Scope}>Save</button>\r\n                    ");
        builder.OpenElement(179, "button");
        // Type button keeps Cancel from submitting the form, so it calls Cancel without running
        // validation.
        builder.AddAttribute(180, "type", "button");
        builder.AddAttribute(181, "class", "btn btn-border");
        builder.AddAttribute(182, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(183, Scope);
        builder.AddContent(184, "Cancel");
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Emits the three attributes that a two-way binding expands to, using sequence, sequence + 1
    /// and sequence + 2, so callers leave a gap of three. The callback is created with this as
    /// receiver, so the page re-renders after setter stores the new value. The expression tells the
    /// component and its validation which model field it edits.
    /// </summary>
    private void AddBinding<TValue>(RenderTreeBuilder builder, int sequence, string name, TValue value, Action<TValue> setter, Expression<Func<TValue>> expression)
    {
        builder.AddAttribute(sequence, name, value);
        builder.AddAttribute(sequence + 1, name + "Changed", EventCallback.Factory.Create<TValue>(this, setter));
        builder.AddAttribute(sequence + 2, name + "Expression", expression);
    }

    /// <summary>
    /// Uses sequence and sequence + 1. The expression must point at the same field as the input's
    /// binding expression, or the messages for that field will not appear.
    /// </summary>
    private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
    {
        builder.OpenComponent<ValidationMessage<TValue>>(sequence);
        builder.AddAttribute(sequence + 1, "For", field);
        builder.CloseComponent();
    }
}
