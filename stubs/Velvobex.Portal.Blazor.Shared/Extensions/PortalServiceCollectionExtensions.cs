// Stand-in for the portal's registration of the services that its components inject.
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Velvobex.Portal.Blazor.Shared.Components.Notification;
using Velvobex.Portal.Blazor.Shared.Components.Notification.Interfaces;
using Velvobex.Portal.Blazor.Shared.Infrastructure;

namespace Velvobex.Portal.Blazor.Shared.Extensions
{
    public static class PortalServiceCollectionExtensions
    {
        public static IServiceCollection AddVelvobexPortal(this IServiceCollection services, HttpClient httpClient)
        {
            services.AddLocalization();
            services.AddTransient(typeof(IStringLocalizer<>), typeof(PortalStringLocalizer<>));
            services.AddSingleton(new ServiceClient(httpClient));
            services.AddScoped<NotificationService>();
            services.AddScoped<INotificationService>(provider => provider.GetRequiredService<NotificationService>());
            return services;
        }
    }
}
