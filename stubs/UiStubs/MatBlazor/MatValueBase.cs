// Stand-in for MatBlazor (not served by NuGet here): the value binding its input components share.
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MatBlazor
{
    /// <summary>
    /// Sets Value, tells the binding owner, and tells a cascading EditContext that the field changed.
    /// </summary>
    public abstract class MatValueBase<TValue> : ComponentBase
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [CascadingParameter] private EditContext EditContext { get; set; }

        public async Task SetValue(TValue value)
        {
            Value = value;
            await ValueChanged.InvokeAsync(value);
            if (EditContext != null && ValueExpression != null)
                EditContext.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
        }
    }
}
