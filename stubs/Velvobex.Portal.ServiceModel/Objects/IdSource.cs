// Stand-in for the portal's service model: a request or model that carries an id.
namespace Velvobex.Portal.ServiceModel.Objects
{
    public interface IdSource<T>
    {
        T Id { get; set; }
    }
}
