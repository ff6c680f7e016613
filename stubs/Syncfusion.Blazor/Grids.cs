// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Grids — SfGrid<TValue>
// as a plain HTML table: one column per GridColumn, rows from DataSource or from an SfDataManager
// Web API (GET Url → {Items, Count}; toolbar Add/Edit/Delete/Update/Cancel as an edit row that POSTs
// and PUTs Url and DELETEs Url/{primary key}), row selection, paging, sorting and the empty template.
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Grids
{
    public enum TextAlign { Left, Right, Center }
    public enum ColumnType { Number }
    public enum SelectionType { Single }

    public class ValidationRules
    {
        public bool Required { get; set; }
    }

    public class FailureEventArgs
    {
        public Exception Error { get; set; }
    }

    public class RowSelectEventArgs<T>
    {
        public T Data { get; set; }
    }

    public class EmptyRecordTemplateContext
    {
    }

    public class SfGrid<TValue> : ComponentBase, ISfParent
    {
        private const int PageSize = 12;

        [Inject] private HttpClient Http { get; set; }

        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public bool AllowPaging { get; set; }
        [Parameter] public bool AllowSorting { get; set; }
        /// <summary>
        /// AllowResizing and ShowColumnChooser are stored but never read, so this stub draws no
        /// resize handles and no column chooser, unlike Syncfusion, where they let users drag
        /// column widths and pick which columns to show.
        /// </summary>
        [Parameter] public bool AllowResizing { get; set; }
        [Parameter] public bool AllowSelection { get; set; } = true;
        [Parameter] public bool ShowColumnChooser { get; set; }
        [Parameter] public List<string> Toolbar { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<object> children = new();
        private List<TValue> remoteItems;
        private string loadedUrl;
        private int page;
        private string sortField;
        private bool sortDescending;
        private TValue selected;
        private bool hasSelection;
        private bool editing;
        private bool adding;
        private Dictionary<string, string> editValues = new();
        private string validationMessage;

        private IEnumerable<GridColumn> Columns => children.OfType<GridColumn>();
        private SfDataManager DataManager => children.OfType<SfDataManager>().LastOrDefault();
        private GridEditSettings EditSettings => children.OfType<GridEditSettings>().LastOrDefault();
        private IEnumerable<GridEvents<TValue>> Events => children.OfType<GridEvents<TValue>>();
        private GridTemplates Templates => children.OfType<GridTemplates>().LastOrDefault();

        void ISfParent.Register(object child) => children.Add(child);
        void ISfParent.Unregister(object child) => children.Remove(child);
        void ISfParent.ChildChanged() => StateHasChanged();

        /// <summary>Reloads the rows (from the Web API when there is one) and renders again.</summary>
        public async Task Refresh()
        {
            if (DataManager != null) await LoadAsync();
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (DataManager != null && DataManager.Url != loadedUrl)
            {
                await LoadAsync();
                StateHasChanged();
            }
        }

        private class Result
        {
            public List<TValue> Items { get; set; }
            public int Count { get; set; }
        }

        private async Task LoadAsync()
        {
            loadedUrl = DataManager.Url;
            try
            {
                // The Url is fetched without any query string, and the whole Items list is then
                // sorted and paged in memory by Rows and BuildRenderTree, unlike Syncfusion's Web
                // API adaptor, which passes paging and sorting to the server as query parameters.
                var result = await Http.GetFromJsonAsync<Result>(DataManager.Url);
                remoteItems = result?.Items ?? new List<TValue>();
            }
            catch (Exception ex)
            {
                remoteItems ??= new List<TValue>();
                await FailAsync(ex);
            }
        }

        private async Task FailAsync(Exception ex)
        {
            foreach (var events in Events.ToList())
                if (events.OnActionFailure.HasDelegate)
                    await events.OnActionFailure.InvokeAsync(new FailureEventArgs { Error = ex });
        }

        private List<TValue> Rows()
        {
            IEnumerable<TValue> rows = DataManager != null ? remoteItems ?? new List<TValue>() : DataSource ?? Enumerable.Empty<TValue>();
            if (AllowSorting && sortField != null)
            {
                rows = sortDescending
                    ? rows.OrderByDescending(r => SfUtil.GetValue(r, sortField), Comparer<object>.Default)
                    : rows.OrderBy(r => SfUtil.GetValue(r, sortField), Comparer<object>.Default);
            }
            return rows.ToList();
        }

        private async Task SelectRow(TValue row)
        {
            if (!AllowSelection) return;
            selected = row;
            hasSelection = true;
            foreach (var events in Events.ToList())
                if (events.RowSelected.HasDelegate)
                    await events.RowSelected.InvokeAsync(new RowSelectEventArgs<TValue> { Data = row });
        }

        private void Sort(GridColumn column)
        {
            if (!AllowSorting || string.IsNullOrEmpty(column.Field)) return;
            if (sortField == column.Field) sortDescending = !sortDescending;
            else { sortField = column.Field; sortDescending = false; }
        }

        private object KeyOf(TValue row)
        {
            var key = Columns.FirstOrDefault(c => c.IsPrimaryKey);
            return key == null ? null : SfUtil.GetValue(row, key.Field);
        }

        private async Task ToolbarClick(string item)
        {
            validationMessage = null;
            var settings = EditSettings;
            switch (item)
            {
                case "Add" when settings?.AllowAdding == true:
                    adding = true;
                    editing = true;
                    editValues = Columns.Where(c => !string.IsNullOrEmpty(c.Field)).ToDictionary(c => c.Field, c => "");
                    break;
                case "Edit" when settings?.AllowEditing == true && hasSelection:
                    adding = false;
                    editing = true;
                    editValues = Columns.Where(c => !string.IsNullOrEmpty(c.Field))
                        .ToDictionary(c => c.Field, c => SfUtil.Text(SfUtil.GetValue(selected, c.Field)));
                    break;
                case "Delete" when settings?.AllowDeleting == true && hasSelection:
                    await SendAsync(() => Http.DeleteAsync($"{DataManager?.Url}/{KeyOf(selected)}"));
                    hasSelection = false;
                    selected = default;
                    break;
                case "Update" when editing:
                    var missing = Columns.Where(c => c.ValidationRules?.Required == true && !string.IsNullOrEmpty(c.Field)
                        && string.IsNullOrWhiteSpace(editValues.GetValueOrDefault(c.Field))).ToList();
                    if (missing.Count > 0)
                    {
                        validationMessage = string.Join(" ", missing.Select(c => $"{c.HeaderText ?? c.Field} is required."));
                        break;
                    }
                    TValue record = Activator.CreateInstance<TValue>();
                    if (!adding)
                        foreach (var prop in typeof(TValue).GetProperties().Where(p => p.CanRead && p.CanWrite))
                            prop.SetValue(record, prop.GetValue(selected));
                    foreach (var (field, text) in editValues)
                    {
                        try { SfUtil.SetValue(record, field, text); }
                        catch (Exception) { /* a value that does not fit its field keeps the old one */ }
                    }
                    bool ok = await SendAsync(() => adding ? Http.PostAsJsonAsync(DataManager?.Url, record) : Http.PutAsJsonAsync(DataManager?.Url, record));
                    if (ok) editing = false;
                    break;
                case "Cancel":
                    editing = false;
                    break;
            }
        }

        private async Task<bool> SendAsync(Func<Task<HttpResponseMessage>> request)
        {
            try
            {
                var response = await request();
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                await FailAsync(ex);
                return false;
            }
            if (DataManager != null) await LoadAsync();
            return true;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            SfUtil.Cascade<ISfParent>(builder, 0, this, ChildContent);

            var columns = Columns.Where(c => c.Visible).ToList();
            var rows = Rows();
            int pageCount = Math.Max(1, (rows.Count + PageSize - 1) / PageSize);
            if (page >= pageCount) page = pageCount - 1;
            var shown = AllowPaging ? rows.Skip(page * PageSize).Take(PageSize).ToList() : rows;

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "e-grid");
            if (Width != null) builder.AddAttribute(3, "style", $"width:{Width}");

            if (Toolbar != null)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "e-toolbar");
                // Only these five toolbar items are drawn and any other entry in Toolbar is
                // silently dropped, unlike Syncfusion, which also offers built-in items such as
                // Search and ColumnChooser.
                foreach (var item in Toolbar.Where(t => t is "Add" or "Edit" or "Delete" or "Update" or "Cancel"))
                {
                    builder.OpenElement(6, "button");
                    builder.SetKey(item);
                    builder.AddAttribute(7, "type", "button");
                    builder.AddAttribute(8, "class", "e-tbar-btn");
                    builder.AddAttribute(9, "onclick", EventCallback.Factory.Create(this, () => ToolbarClick(item)));
                    builder.AddContent(10, item);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            if (validationMessage != null)
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "e-error");
                builder.AddContent(13, validationMessage);
                builder.CloseElement();
            }

            builder.OpenElement(14, "table");
            builder.AddAttribute(15, "class", "e-table");
            builder.AddAttribute(16, "style", "width:100%");
            builder.OpenElement(17, "thead");
            builder.OpenElement(18, "tr");
            foreach (var column in columns)
            {
                builder.OpenElement(19, "th");
                builder.AddAttribute(20, "style", Style(column));
                builder.AddAttribute(21, "onclick", EventCallback.Factory.Create(this, () => Sort(column)));
                builder.AddContent(22, column.HeaderText ?? column.Field);
                if (sortField != null && sortField == column.Field) builder.AddContent(23, sortDescending ? " ▼" : " ▲");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "tbody");
            if (editing && adding) BuildEditRow(builder, columns);
            foreach (var row in shown)
            {
                if (editing && !adding && hasSelection && EqualityComparer<TValue>.Default.Equals(row, selected))
                {
                    BuildEditRow(builder, columns);
                    continue;
                }
                builder.OpenElement(25, "tr");
                builder.AddAttribute(26, "class", hasSelection && EqualityComparer<TValue>.Default.Equals(row, selected) ? "e-row e-active" : "e-row");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create(this, () => SelectRow(row)));
                foreach (var column in columns)
                {
                    builder.OpenElement(28, "td");
                    builder.AddAttribute(29, "style", Style(column));
                    if (column.Template != null) builder.AddContent(30, column.Template, row);
                    else builder.AddContent(31, SfUtil.Text(SfUtil.GetValue(row, column.Field)));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            if (rows.Count == 0 && !(editing && adding))
            {
                builder.OpenElement(32, "tr");
                builder.AddAttribute(33, "class", "e-emptyrow");
                builder.OpenElement(34, "td");
                builder.AddAttribute(35, "colspan", Math.Max(1, columns.Count));
                if (Templates?.EmptyRecordTemplate != null) builder.AddContent(36, Templates.EmptyRecordTemplate, new EmptyRecordTemplateContext());
                else builder.AddContent(37, "No records to display");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            if (AllowPaging)
            {
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "e-pager");
                builder.OpenElement(40, "button");
                builder.AddAttribute(41, "type", "button");
                builder.AddAttribute(42, "disabled", page == 0);
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create(this, () => page--));
                builder.AddContent(44, "‹");
                builder.CloseElement();
                builder.OpenElement(45, "span");
                builder.AddContent(46, $" {page + 1} / {pageCount} ");
                builder.CloseElement();
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "type", "button");
                builder.AddAttribute(49, "disabled", page >= pageCount - 1);
                builder.AddAttribute(50, "onclick", EventCallback.Factory.Create(this, () => page++));
                builder.AddContent(51, "›");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void BuildEditRow(RenderTreeBuilder builder, List<GridColumn> columns)
        {
            builder.OpenElement(60, "tr");
            builder.AddAttribute(61, "class", "e-editedrow");
            foreach (var column in columns)
            {
                builder.OpenElement(62, "td");
                if (!string.IsNullOrEmpty(column.Field) && !column.IsPrimaryKey)
                {
                    string field = column.Field;
                    builder.OpenElement(63, "input");
                    builder.AddAttribute(64, "name", field);
                    builder.AddAttribute(65, "value", editValues.GetValueOrDefault(field));
                    builder.AddAttribute(66, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => editValues[field] = e.Value?.ToString()));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private static string Style(GridColumn column)
        {
            string style = "";
            if (!string.IsNullOrEmpty(column.Width))
                style += $"width:{(column.Width.All(char.IsDigit) ? column.Width + "px" : column.Width)};";
            if (column.TextAlign != TextAlign.Left) style += $"text-align:{column.TextAlign.ToString().ToLowerInvariant()};";
            return style;
        }
    }

    public class GridColumns : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class GridColumn : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();

        [Parameter] public string Field { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public TextAlign TextAlign { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool AllowResizing { get; set; }
        [Parameter] public bool IsPrimaryKey { get; set; }
        [Parameter] public ValidationRules ValidationRules { get; set; }
        [Parameter] public ColumnType Type { get; set; }
        [Parameter] public RenderFragment<object> Template { get; set; }

        protected override void OnParametersSet() =>
            link.Update(Parent, this, Field, HeaderText, Width, TextAlign, Visible, IsPrimaryKey, ValidationRules?.Required, Template != null);
        public void Dispose() => link.Dispose(this);
    }

    public class GridEditSettings : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();

        [Parameter] public bool AllowAdding { get; set; }
        [Parameter] public bool AllowEditing { get; set; }
        [Parameter] public bool AllowDeleting { get; set; }

        protected override void OnParametersSet() => link.Update(Parent, this, AllowAdding, AllowEditing, AllowDeleting);
        public void Dispose() => link.Dispose(this);
    }

    public class GridSelectionSettings : ComponentBase
    {
        [Parameter] public SelectionType Type { get; set; }
    }

    public class GridEvents<TValue> : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();

        [Parameter] public EventCallback<FailureEventArgs> OnActionFailure { get; set; }
        [Parameter] public EventCallback<RowSelectEventArgs<TValue>> RowSelected { get; set; }

        protected override void OnParametersSet() => link.Update(Parent, this);
        public void Dispose() => link.Dispose(this);
    }

    public class GridTemplates : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();

        [Parameter] public RenderFragment<EmptyRecordTemplateContext> EmptyRecordTemplate { get; set; }

        protected override void OnParametersSet() => link.Update(Parent, this, EmptyRecordTemplate != null);
        public void Dispose() => link.Dispose(this);
    }
}
