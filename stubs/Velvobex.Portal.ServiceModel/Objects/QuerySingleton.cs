// Stand-in for the portal's service model: the answer to a query for one item.
namespace Velvobex.Portal.ServiceModel.Objects
{
    public class QuerySingleton<T>
    {
        public T Item { get; set; }
    }
}
