// Stand-in for the portal's base of administration dialogs.
namespace Velvobex.Portal.Blazor.Shared.Components.Administration
{
    public class AdministrationComponent : VelvobexComponentBase
    {
    }
}
