// Stand-in for the portal's component base: the services its pages use and the spinner around a call.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Velvobex.Portal.Blazor.Shared.Infrastructure;

namespace Velvobex.Portal.Blazor.Shared.Components
{
    public class VelvobexComponentBase : ComponentBase
    {
        [Inject] protected ServiceClient Client { get; set; }
        [Inject] protected NavigationManager Navigation { get; set; }
        [Inject] protected IStringLocalizer<VelvobexComponentBase> T { get; set; }

        protected Block Block { get; set; }
        protected bool isFirstRender = true;

        protected override void OnAfterRender(bool firstRender)
        {
            isFirstRender = false;
        }

        protected async Task ExecuteWithSpinner(Func<Task> action)
        {
            Block?.Show();
            try
            {
                await action();
            }
            finally
            {
                Block?.Hide();
            }
        }
    }
}
