// Stand-in for the portal's service model: the paging and sort that every grid query carries.
namespace Velvobex.Portal.ServiceModel.Objects
{
    public class GridQuery
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public string OrderBy { get; set; }
    }
}
