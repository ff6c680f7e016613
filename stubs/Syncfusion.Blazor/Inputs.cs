// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Inputs — SfTextBox,
// SfNumericTextBox with its ValueChange, and SfUploader (a file input that POSTs multipart to
// SaveUrl under the field name of its ID, and the file name to RemoveUrl to remove it).
using System.Globalization;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Inputs
{
    public class ChangeEventArgs<T>
    {
        public T Value { get; set; }
    }

    public class FileInfo
    {
        public string Name { get; set; }
    }

    public class SuccessEventArgs
    {
        /// <summary>"upload" or "remove".</summary>
        public string Operation { get; set; }
        public FileInfo File { get; set; }
    }

    /// <summary>Named by a caller's upload-failure handler.</summary>
    public class FailureEventArgs
    {
        public string Operation { get; set; }
        public FileInfo File { get; set; }
    }

    public class SfTextBox : ComponentBase
    {
        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }
        [Parameter] public bool Multiline { get; set; }

        private async Task OnChange(ChangeEventArgs e)
        {
            Value = e.Value?.ToString();
            await ValueChanged.InvokeAsync(Value);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, Multiline ? "textarea" : "input");
            builder.AddAttribute(1, "class", "e-input");
            builder.AddAttribute(2, "value", Value);
            builder.AddAttribute(3, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            builder.CloseElement();
        }
    }

    public class SfNumericTextBox<TValue> : ComponentBase, ISfParent
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() { }

        private async Task OnChange(ChangeEventArgs e)
        {
            TValue value;
            try { value = SfUtil.ConvertTo<TValue>(e.Value?.ToString()); }
            catch (Exception) { return; }
            Value = value;
            foreach (var events in children.OfType<NumericTextBoxEvents<TValue>>().ToList())
                await events.ValueChange.InvokeAsync(new ChangeEventArgs<TValue> { Value = value });
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            builder.OpenElement(1, "input");
            builder.AddAttribute(2, "type", "number");
            builder.AddAttribute(3, "class", "e-input e-numerictextbox");
            builder.AddAttribute(4, "value", Convert.ToString(Value, CultureInfo.InvariantCulture));
            builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            builder.CloseElement();
        }
    }

    public class NumericTextBoxEvents<TValue> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<ChangeEventArgs<TValue>> ValueChange { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    public class SfUploader : ComponentBase, ISfParent
    {
        private const long MaxFileSize = 50 * 1024 * 1024;

        [Inject] private HttpClient Http { get; set; }

        [Parameter] public string ID { get; set; }
        /// <summary>
        /// AutoUpload is ignored and every chosen file is posted as soon as it is picked, unlike
        /// Syncfusion, where AutoUpload false leaves files listed until the user presses an Upload
        /// button.
        /// </summary>
        [Parameter] public bool AutoUpload { get; set; }
        [Parameter] public bool AllowMultiple { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        private readonly List<string> uploaded = new();
        private string error;

        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() { }

        private UploaderAsyncSettings Settings => children.OfType<UploaderAsyncSettings>().LastOrDefault();

        private async Task SuccessAsync(string operation, string name)
        {
            foreach (var events in children.OfType<UploaderEvents>().ToList())
                await events.Success.InvokeAsync(new SuccessEventArgs { Operation = operation, File = new FileInfo { Name = name } });
        }

        private async Task OnChange(InputFileChangeEventArgs e)
        {
            error = null;
            var files = AllowMultiple ? e.GetMultipleFiles(100) : new[] { e.File };
            foreach (var file in files)
            {
                try
                {
                    using var content = new MultipartFormDataContent();
                    var stream = new StreamContent(file.OpenReadStream(MaxFileSize));
                    if (!string.IsNullOrEmpty(file.ContentType))
                        stream.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType);
                    content.Add(stream, ID ?? "UploadFiles", file.Name);
                    var response = await Http.PostAsync(Settings?.SaveUrl, content);
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception ex)
                {
                    // A failed upload only shows this text inside the component and raises no
                    // event, unlike Syncfusion, whose UploaderEvents also offers an OnFailure
                    // callback carrying FailureEventArgs.
                    error = $"{file.Name}: {ex.Message}";
                    continue;
                }
                if (!AllowMultiple) uploaded.Clear();
                uploaded.Add(file.Name);
                await SuccessAsync("upload", file.Name);
            }
        }

        private async Task Remove(string name)
        {
            error = null;
            try
            {
                using var content = new MultipartFormDataContent { { new StringContent(name), ID ?? "UploadFiles" } };
                var response = await Http.PostAsync(Settings?.RemoveUrl, content);
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                error = $"{name}: {ex.Message}";
                return;
            }
            uploaded.Remove(name);
            await SuccessAsync("remove", name);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "e-upload");
            builder.OpenComponent<InputFile>(3);
            builder.AddAttribute(4, "id", ID);
            builder.AddAttribute(5, "multiple", AllowMultiple);
            builder.AddAttribute(6, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnChange));
            builder.CloseComponent();
            if (error != null)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "e-file-status e-upload-fails");
                builder.AddContent(9, error);
                builder.CloseElement();
            }
            builder.OpenElement(10, "ul");
            builder.AddAttribute(11, "class", "e-upload-files");
            foreach (var name in uploaded)
            {
                builder.OpenElement(12, "li");
                builder.SetKey(name);
                builder.AddContent(13, name + " ");
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "type", "button");
                builder.AddAttribute(16, "class", "e-file-remove-btn");
                builder.AddAttribute(17, "onclick", EventCallback.Factory.Create(this, () => Remove(name)));
                builder.AddContent(18, "Remove");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class UploaderAsyncSettings : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public string SaveUrl { get; set; }
        [Parameter] public string RemoveUrl { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this, SaveUrl, RemoveUrl);
        public void Dispose() => link.Dispose(this);
    }

    public class UploaderEvents : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();
        [Parameter] public EventCallback<SuccessEventArgs> Success { get; set; }
        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }
}
