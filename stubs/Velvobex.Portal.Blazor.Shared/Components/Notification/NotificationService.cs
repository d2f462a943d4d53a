// Stand-in for the portal's notifications: keeps the messages that Notifications shows.
using System;
using System.Collections.Generic;
using Velvobex.Portal.Blazor.Shared.Components.Notification.Interfaces;

namespace Velvobex.Portal.Blazor.Shared.Components.Notification
{
    public class NotificationService : INotificationService
    {
        public List<string> Messages { get; } = new();
        public event Action Changed;

        public void ShowSuccess(string message)
        {
            Messages.Add(message);
            Changed?.Invoke();
        }
    }
}
