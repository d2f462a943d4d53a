// Stand-in for the portal's notifications: tells the user that something happened.
namespace Velvobex.Portal.Blazor.Shared.Components.Notification.Interfaces
{
    public interface INotificationService
    {
        void ShowSuccess(string message);
    }
}
