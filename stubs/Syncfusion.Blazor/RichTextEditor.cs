// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.RichTextEditor — a
// textarea bound to the HTML Value; with RichTextEditorImageSettings a file input that POSTs the
// image to SaveUrl and inserts <img src="{Path}{name}"> into the HTML.
using System.Linq.Expressions;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.RichTextEditor
{
    public enum EditorMode { HTML }

    public enum ToolbarType { MultiRow }

    public enum ToolbarCommand
    {
        Bold, Italic, Underline, StrikeThrough, FontName, FontSize, FontColor, BackgroundColor,
        LowerCase, UpperCase, SuperScript, SubScript, Separator, Formats, Alignments, OrderedList,
        UnorderedList, Outdent, Indent, CreateLink, Image, CreateTable, ClearFormat, Print, SourceCode,
        FullScreen, Undo, Redo
    }

    public class ToolbarItemModel
    {
        public ToolbarCommand Command { get; set; }
    }

    public class SfRichTextEditor : ComponentBase, ISfParent
    {
        private const long MaxImageSize = 50 * 1024 * 1024;

        [Inject] private HttpClient Http { get; set; }

        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }
        [Parameter] public bool EnableHtmlSanitizer { get; set; }
        [Parameter] public bool ShowCharCount { get; set; }
        [Parameter] public bool AutoSaveOnIdle { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public bool EnableResize { get; set; }
        [Parameter] public EditorMode EditorMode { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        private string error;

        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        private RichTextEditorImageSettings ImageSettings => children.OfType<RichTextEditorImageSettings>().LastOrDefault();

        private async Task SetValue(string value)
        {
            Value = value;
            await ValueChanged.InvokeAsync(value);
        }

        private async Task OnImage(InputFileChangeEventArgs e)
        {
            error = null;
            var settings = ImageSettings;
            try
            {
                using var content = new MultipartFormDataContent();
                var stream = new StreamContent(e.File.OpenReadStream(MaxImageSize));
                if (!string.IsNullOrEmpty(e.File.ContentType))
                    stream.Headers.ContentType = new MediaTypeHeaderValue(e.File.ContentType);
                content.Add(stream, "UploadFiles", e.File.Name);
                var response = await Http.PostAsync(settings.SaveUrl, content);
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                error = $"{e.File.Name}: {ex.Message}";
                return;
            }
            // The image tag is appended to the end of the HTML in this stub, unlike Syncfusion,
            // which inserts the image at the cursor.
            await SetValue((Value ?? "") + $"<img src=\"{settings.Path}{e.File.Name}\">");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "e-richtexteditor");
            if (ImageSettings != null)
            {
                builder.OpenComponent<InputFile>(3);
                builder.AddAttribute(4, "accept", "image/*");
                builder.AddAttribute(5, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnImage));
                builder.CloseComponent();
            }
            if (error != null)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "e-rte-error");
                builder.AddContent(8, error);
                builder.CloseElement();
            }
            // A plain textarea stands in for the editor here. EnableHtmlSanitizer, AutoSaveOnIdle
            // and EditorMode are ignored, whereas Syncfusion's editor is a WYSIWYG surface that
            // sanitizes the HTML when asked.
            builder.OpenElement(9, "textarea");
            builder.AddAttribute(10, "class", "e-rte-content");
            builder.AddAttribute(11, "style", $"width:100%;height:{Height};resize:{(EnableResize ? "vertical" : "none")}");
            builder.AddAttribute(12, "value", Value);
            builder.AddAttribute(13, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SetValue(e.Value?.ToString())));
            builder.CloseElement();
            if (ShowCharCount)
            {
                builder.OpenElement(14, "span");
                builder.AddAttribute(15, "class", "e-rte-character-count");
                // This stub counts the characters of the raw HTML, tags included, while Syncfusion
                // counts the text the user sees.
                builder.AddContent(16, (Value ?? "").Length);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    public class RichTextEditorImageSettings : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public string SaveUrl { get; set; }
        [Parameter] public string Path { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, SaveUrl, Path);
        public void Dispose() => link.Dispose(this);
    }

    /// <summary>Which toolbar buttons the editor would show; the plain textarea has no toolbar.</summary>
    public class RichTextEditorToolbarSettings : ComponentBase
    {
        [Parameter] public List<ToolbarItemModel> Items { get; set; }
        [Parameter] public ToolbarType Type { get; set; }
    }
}
