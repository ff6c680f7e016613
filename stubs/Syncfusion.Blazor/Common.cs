// Stand-in for Syncfusion.Blazor (not served by NuGet here): the root namespace (Adaptors) and the
// plumbing the stand-in's components share (parents that settings children register with, reading
// a field of an item by name, turning text into a value).
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor
{
    public enum Adaptors
    {
        WebApiAdaptor
    }

    /// <summary>A plain div of one class around the child content (card parts, dialog buttons).</summary>
    public abstract class SfWrapper : ComponentBase
    {
        private readonly string cssClass;
        protected SfWrapper(string cssClass) => this.cssClass = cssClass;
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }

    /// <summary>A component that settings children (columns, field settings, events …) register with.</summary>
    internal interface ISfParent
    {
        void Register(object child);
        void Unregister(object child);
        void ChildChanged();
    }

    /// <summary>
    /// Keeps a settings child registered with the parent it got through a cascading value, and asks
    /// the parent to render again when one of the child's plain values changes.
    /// </summary>
    internal sealed class ChildLink
    {
        private ISfParent parent;
        private string signature;

        public void Update(ISfParent newParent, object child, params object[] values)
        {
            if (newParent == null) return;
            string sig = string.Join("\u001f", values.Select(v => v switch
            {
                null => "",
                string s => s,
                IEnumerable e => string.Join(",", e.Cast<object>()),
                _ => Convert.ToString(v, CultureInfo.InvariantCulture)
            }));
            if (!ReferenceEquals(parent, newParent))
            {
                parent?.Unregister(child);
                parent = newParent;
                signature = sig;
                parent.Register(child);
                parent.ChildChanged();
            }
            else if (sig != signature)
            {
                signature = sig;
                parent.ChildChanged();
            }
        }

        public void Dispose(object child)
        {
            parent?.Unregister(child);
            parent = null;
        }
    }

    internal static class SfUtil
    {
        /// <summary>Reads a property or field of an item by name (any case); a dictionary by key.</summary>
        public static object GetValue(object item, string name)
        {
            if (item == null || string.IsNullOrEmpty(name)) return item;
            if (item is IDictionary<string, object> dict)
                return dict.FirstOrDefault(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
            var type = item.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            var prop = type.GetProperty(name, flags);
            if (prop != null) return prop.GetValue(item);
            var field = type.GetField(name, flags);
            return field?.GetValue(item);
        }

        public static void SetValue(object item, string name, object value)
        {
            if (item == null || string.IsNullOrEmpty(name)) return;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            var prop = item.GetType().GetProperty(name, flags);
            if (prop != null && prop.CanWrite) { prop.SetValue(item, ConvertTo(value, prop.PropertyType)); return; }
            var field = item.GetType().GetField(name, flags);
            field?.SetValue(item, ConvertTo(value, field.FieldType));
        }

        public static string Text(object value) =>
            value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);

        public static object ConvertTo(object value, Type target)
        {
            if (value == null) return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            if (target.IsInstanceOfType(value)) return value;
            var inner = Nullable.GetUnderlyingType(target) ?? target;
            if (value is string s)
            {
                if (s.Length == 0 && inner != typeof(string)) return Nullable.GetUnderlyingType(target) != null || !target.IsValueType ? null : Activator.CreateInstance(target);
                if (inner.IsEnum) return Enum.Parse(inner, s, true);
                var converter = TypeDescriptor.GetConverter(inner);
                if (converter.CanConvertFrom(typeof(string))) return converter.ConvertFromString(null, CultureInfo.InvariantCulture, s);
            }
            if (inner == typeof(string)) return Text(value);
            if (inner.IsEnum) return Enum.ToObject(inner, value);
            return Convert.ChangeType(value, inner, CultureInfo.InvariantCulture);
        }

        public static T ConvertTo<T>(object value) => (T)ConvertTo(value, typeof(T));

        /// <summary>Renders content inside a cascading value that hands the parent to its children.</summary>
        public static void Cascade<T>(RenderTreeBuilder builder, int sequence, T parent, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CascadingValue<T>>(0);
            builder.AddAttribute(1, "Value", parent);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
