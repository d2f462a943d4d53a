// Stand-in for the portal's validator: puts a failed service call's errors on the enclosing form.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using ServiceStack;

namespace Velvobex.Portal.Blazor.Shared.Components
{
    public class WebServiceValidator : ComponentBase
    {
        [CascadingParameter] private EditContext EditContext { get; set; }
        private ValidationMessageStore messages;

        protected override void OnInitialized()
        {
            messages = new ValidationMessageStore(EditContext);
        }

        public void ClearErrors()
        {
            messages.Clear();
            EditContext.NotifyValidationStateChanged();
        }

        public void DisplayErrors(WebServiceException exception)
        {
            if (exception.FieldErrors?.Count > 0)
            {
                foreach (var error in exception.FieldErrors)
                {
                    messages.Add(EditContext.Field(error.Key), error.Value);
                }
            }
            else
            {
                messages.Add(EditContext.Field(string.Empty), exception.Message);
            }
            EditContext.NotifyValidationStateChanged();
        }
    }
}
