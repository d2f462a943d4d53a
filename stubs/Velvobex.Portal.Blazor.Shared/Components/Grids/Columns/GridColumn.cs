// Stand-in for the portal's grid columns: a column registers itself with its grid, which draws
// the header and the cells.
using Microsoft.AspNetCore.Components;

namespace Velvobex.Portal.Blazor.Shared.Components.Grids.Columns
{
    public abstract class GridColumn<TGridModel> : ComponentBase
    {
        [CascadingParameter] private QueryGrid<TGridModel> Grid { get; set; }
        [Parameter] public int Size { get; set; }

        public abstract string Title { get; }

        public abstract RenderFragment Cell(TGridModel item);

        protected override void OnInitialized()
        {
            Grid.AddColumn(this);
        }
    }
}
