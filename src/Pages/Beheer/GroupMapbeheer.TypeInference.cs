/*
 * Lets generic Blazor components be added to a render tree without writing TValue. The caller
 * passes the bound value, its callback and its expression, and C# generic inference picks
 * InputSelect<TValue> or ValidationMessage<TValue> from them. The four InputSelect wrappers and
 * the six ValidationMessage wrappers differ only in their names; each one forwards its arguments
 * unchanged to the private builder of its kind. seq and s0 to s5 are render-tree sequence numbers
 * set by the caller, and they must stay the same for a given call position across renders so that
 * Blazor's diff can match the frames.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace __Blazor.RennoLia.Client.Pages.Beheer.GroupMapbeheer
{
    /// <summary>
    /// The type-inference helpers that GroupMapbeheer.cs calls: each opens an InputSelect
    /// (id, class, two-way Value, options) or a ValidationMessage for the given field.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Attributes attach only to the component frame just opened, so every AddAttribute must
        /// come after OpenComponent and before CloseComponent, or the builder throws. InputSelect
        /// needs ValueExpression to find its field in the cascaded EditContext for validation state
        /// and CSS classes, and it throws when that is null; ValueChanged lets the select write the
        /// chosen option back to the bound field.
        /// </summary>
        private static void InputSelect<TValue>(RenderTreeBuilder builder, int seq, int s0, object id, int s1, object cssClass, int s2, TValue value, int s3, EventCallback<TValue> valueChanged, int s4, Expression<Func<TValue>> valueExpression, int s5, RenderFragment childContent)
        {
            builder.OpenComponent<InputSelect<TValue>>(seq);
            builder.AddAttribute(s0, "id", id);
            builder.AddAttribute(s1, "class", cssClass);
            builder.AddAttribute(s2, "Value", value);
            builder.AddAttribute(s3, "ValueChanged", valueChanged);
            builder.AddAttribute(s4, "ValueExpression", valueExpression);
            builder.AddAttribute(s5, "ChildContent", childContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// For names the model field whose messages are shown; ValidationMessage throws when For is
        /// null or when no EditContext is cascaded to it.
        /// </summary>
        private static void ValidationMessage<TValue>(RenderTreeBuilder builder, int seq, int s0, Expression<Func<TValue>> For)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(seq);
            builder.AddAttribute(s0, "For", For);
            builder.CloseComponent();
        }

        /// <summary>
        /// Example: an int value bound through () =&gt; model.WijkId infers TValue as int and
        /// renders an InputSelect&lt;int&gt;; the _2, _5 and _7 wrappers run the same body.
        /// </summary>
        public static void CreateInputSelect_0<TValue>(RenderTreeBuilder builder, int seq, int s0, object id, int s1, object cssClass, int s2, TValue value, int s3, EventCallback<TValue> valueChanged, int s4, Expression<Func<TValue>> valueExpression, int s5, RenderFragment childContent) => InputSelect(builder, seq, s0, id, s1, cssClass, s2, value, s3, valueChanged, s4, valueExpression, s5, childContent);
        public static void CreateInputSelect_2<TValue>(RenderTreeBuilder builder, int seq, int s0, object id, int s1, object cssClass, int s2, TValue value, int s3, EventCallback<TValue> valueChanged, int s4, Expression<Func<TValue>> valueExpression, int s5, RenderFragment childContent) => InputSelect(builder, seq, s0, id, s1, cssClass, s2, value, s3, valueChanged, s4, valueExpression, s5, childContent);
        public static void CreateInputSelect_5<TValue>(RenderTreeBuilder builder, int seq, int s0, object id, int s1, object cssClass, int s2, TValue value, int s3, EventCallback<TValue> valueChanged, int s4, Expression<Func<TValue>> valueExpression, int s5, RenderFragment childContent) => InputSelect(builder, seq, s0, id, s1, cssClass, s2, value, s3, valueChanged, s4, valueExpression, s5, childContent);
        public static void CreateInputSelect_7<TValue>(RenderTreeBuilder builder, int seq, int s0, object id, int s1, object cssClass, int s2, TValue value, int s3, EventCallback<TValue> valueChanged, int s4, Expression<Func<TValue>> valueExpression, int s5, RenderFragment childContent) => InputSelect(builder, seq, s0, id, s1, cssClass, s2, value, s3, valueChanged, s4, valueExpression, s5, childContent);

        /// <summary>
        /// Each of the six ValidationMessage wrappers infers TValue from the For lambda, so For: ()
        /// =&gt; model.GroepNaam yields ValidationMessage&lt;string&gt;.
        /// </summary>
        public static void CreateValidationMessage_1<TValue>(RenderTreeBuilder builder, int seq, int s0, Expression<Func<TValue>> For) => ValidationMessage(builder, seq, s0, For);
        public static void CreateValidationMessage_3<TValue>(RenderTreeBuilder builder, int seq, int s0, Expression<Func<TValue>> For) => ValidationMessage(builder, seq, s0, For);
        public static void CreateValidationMessage_4<TValue>(RenderTreeBuilder builder, int seq, int s0, Expression<Func<TValue>> For) => ValidationMessage(builder, seq, s0, For);
        public static void CreateValidationMessage_6<TValue>(RenderTreeBuilder builder, int seq, int s0, Expression<Func<TValue>> For) => ValidationMessage(builder, seq, s0, For);
        public static void CreateValidationMessage_8<TValue>(RenderTreeBuilder builder, int seq, int s0, Expression<Func<TValue>> For) => ValidationMessage(builder, seq, s0, For);
        public static void CreateValidationMessage_9<TValue>(RenderTreeBuilder builder, int seq, int s0, Expression<Func<TValue>> For) => ValidationMessage(builder, seq, s0, For);
    }
}
