// Stand-in for the portal's service model: names the route that opens an administration dialog.
using System;

namespace Velvobex.Portal.ServiceModel.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ModelsModalAttribute : Attribute
    {
        public ModelsModalAttribute(Type modelType, string route)
        {
            Route = route;
        }

        public string Route { get; }
    }
}
