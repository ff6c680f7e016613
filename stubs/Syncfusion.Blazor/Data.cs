// Stand-in for Syncfusion.Blazor (not served by NuGet here): Syncfusion.Blazor.Data — the query that
// the drop-downs apply to their data (Select, Where with WhereFilter, Take) and SfDataManager, which
// hands a grid the URL of a Web API.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Data
{
    public class Query
    {
        private readonly List<WhereFilter> filters = new();
        private int? take;

        /// <summary>Names the fields to fetch; every field of the items is kept here.</summary>
        public Query Select(List<string> fieldNames) => this;

        public Query Take(int nos)
        {
            take = nos;
            return this;
        }

        public Query Where(WhereFilter predicate)
        {
            filters.Add(predicate);
            return this;
        }

        internal IEnumerable<T> Apply<T>(IEnumerable<T> data)
        {
            var result = data ?? Enumerable.Empty<T>();
            foreach (var filter in filters)
                result = result.Where(item => filter.Matches(item));
            if (take.HasValue) result = result.Take(take.Value);
            return result.ToList();
        }
    }

    public class WhereFilter
    {
        public string Condition { get; set; }
        public string Field { get; set; }
        public string Operator { get; set; }
#pragma warning disable IDE1006
        public object value { get; set; }
#pragma warning restore IDE1006
        public bool IgnoreCase { get; set; }

        private List<WhereFilter> predicates;

        public static WhereFilter And(List<WhereFilter> predicates) =>
            new WhereFilter { Condition = "and", predicates = predicates };

        internal bool Matches(object item)
        {
            if (predicates != null)
            {
                return string.Equals(Condition, "or", StringComparison.OrdinalIgnoreCase)
                    ? predicates.Any(p => p.Matches(item))
                    : predicates.All(p => p.Matches(item));
            }
            string actual = SfUtil.Text(SfUtil.GetValue(item, Field));
            string wanted = SfUtil.Text(value);
            var comparison = IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return (Operator ?? "").ToLowerInvariant() switch
            {
                "contains" => actual.Contains(wanted, comparison),
                "startswith" => actual.StartsWith(wanted, comparison),
                "endswith" => actual.EndsWith(wanted, comparison),
                "notequal" => !string.Equals(actual, wanted, comparison),
                _ => string.Equals(actual, wanted, comparison)
            };
        }
    }

    /// <summary>Gives the enclosing grid the Web API its rows come from (GET Url answers {Items, Count}).</summary>
    public class SfDataManager : ComponentBase, IDisposable
    {
        [CascadingParameter] private ISfParent Parent { get; set; }
        private readonly ChildLink link = new();

        [Parameter] public string Url { get; set; }
        [Parameter] public Adaptors Adaptor { get; set; }

        protected override void OnParametersSet() => link.Update(Parent, this, Url, Adaptor);
        public void Dispose() => link.Dispose(this);
    }
}
