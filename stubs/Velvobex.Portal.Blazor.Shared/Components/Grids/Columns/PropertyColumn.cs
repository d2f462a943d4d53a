// Stand-in for the portal's property column: headed by the property's name, showing its value.
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;

namespace Velvobex.Portal.Blazor.Shared.Components.Grids.Columns
{
    public class PropertyColumn<TGridModel, TProp> : GridColumn<TGridModel>
    {
        [Parameter] public Expression<Func<TGridModel, TProp>> Property { get; set; }
        private Func<TGridModel, TProp> getValue;

        public override string Title => ((MemberExpression)Property.Body).Member.Name;

        public override RenderFragment Cell(TGridModel item) => builder => builder.AddContent(0, getValue(item)?.ToString());

        protected override void OnParametersSet()
        {
            getValue = Property.Compile();
        }
    }
}
