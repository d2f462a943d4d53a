// Stand-in for the portal's dialog sizes.
namespace Velvobex.Portal.Blazor.Shared.Components.Modal
{
    public enum ModalSize
    {
        Auto,
        FullscreenSmDown
    }
}
