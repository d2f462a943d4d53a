// Stand-in for the portal's card view header context; the dialogs here read nothing from it.
namespace Velvobex.Portal.Blazor.Shared.Components.Grids
{
    public class HeaderContext<TGridModel>
    {
    }
}
