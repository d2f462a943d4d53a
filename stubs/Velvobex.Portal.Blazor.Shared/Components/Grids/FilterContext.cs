// Stand-in for the portal's grid filters: each key names a property of the grid's query, and
// setting its Filter reloads the grid.
using System.Collections.Generic;

namespace Velvobex.Portal.Blazor.Shared.Components.Grids
{
    public class FilterContext<TGridModel>
    {
        private readonly QueryGrid<TGridModel> grid;

        public FilterContext(QueryGrid<TGridModel> grid)
        {
            this.grid = grid;
        }

        public Dictionary<string, string> Values { get; } = new();

        public GridFilter this[string key] => new GridFilter(this, key);

        public class GridFilter
        {
            private readonly FilterContext<TGridModel> context;
            private readonly string key;

            public GridFilter(FilterContext<TGridModel> context, string key)
            {
                this.context = context;
                this.key = key;
            }

            public string Filter
            {
                get => context.Values.GetValueOrDefault(key);
                set
                {
                    context.Values[key] = value;
                    _ = context.grid.FilterChanged();
                }
            }
        }
    }
}
