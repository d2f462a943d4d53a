// Stand-in for the portal's service model: one page of a grid query's results and the total count.
using System.Collections.Generic;

namespace Velvobex.Portal.ServiceModel.Objects
{
    public class QueryResponse<T>
    {
        public List<T> Results { get; set; }
        public int Total { get; set; }
    }
}
