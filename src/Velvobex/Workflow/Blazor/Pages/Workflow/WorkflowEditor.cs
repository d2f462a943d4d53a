/*
 * Loads a workflow by its route Id, or builds a new one, binds it to an edit form, and saves it
 * with a single create-or-update request. When parameters are set, the model is rebuilt only while
 * isFirstRender holds, and the EditContext is recreated around the new instance. On a valid
 * submit, a WebServiceException is passed to the validator and the method returns false; otherwise
 * it returns true.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Velvobex.Portal.Blazor.Shared.Components;
using Velvobex.Portal.Blazor.Shared.Components.Displays;
using Velvobex.Portal.Blazor.Shared.Extensions;
using Velvobex.Portal.Blazor.Shared.Infrastructure;
using Velvobex.Portal.ServiceModel.Objects;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Commands;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Models;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Queries;
using ServiceStack;

namespace Velvobex.Workflow.Blazor.Pages.Workflow
{
    [Authorize]
    [Route("/Settings/Workflow/Editor/{Id?}")]
    public partial class WorkflowEditor : VelvobexComponentBase
    {
        [Inject] private IJSRuntime jsRuntime { get; set; }
        [Parameter] public string Id { get; set; }

        /// <summary>
        /// Initialised at declaration so the EditContext built in OnInitializedAsync has a non-null
        /// model before any load finishes.
        /// </summary>
        private WorkflowModel workflowModel = new();
        private EditContext editContext;
        private WebServiceValidator webServiceValidator;

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            editContext = new EditContext(workflowModel);
        }

        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            await ExecuteWithSpinner( async () =>
            {
                if(isFirstRender)
                {
                    workflowModel = new();

                    if (!string.IsNullOrWhiteSpace(Id))
                    {
                        var results = await Client.GetAsync<QuerySingleton<WorkflowModel>>(new GetWorkflowById() {WorkflowId = Id}, null);
                        workflowModel = results.Item;
                    }
                    else
                    {
                        // The Id is generated here, so the later save sends an Id even for a
                        // workflow the server has not stored yet.
                        workflowModel.Id = Guid.NewGuid().ToString();
                        workflowModel.Name = "New Workflow";
                        workflowModel.EventType = "";
                        workflowModel.Definition = "";
                    }
                    
                    // The model object was replaced, so a fresh EditContext is needed; the old one
                    // would still point at the earlier instance.
                    editContext = new EditContext(workflowModel);
                }
            });
        }

        protected async Task<bool> HandleValidSubmit()
        {
            // Removes messages from an earlier submit before the next attempt.
            webServiceValidator.ClearErrors();

            try
            {
                 await ExecuteWithSpinner( async () =>
                {
                    var request = new CreateUpdateWorkflow()
                    {
                        Name = workflowModel.Name,
                        EventType = workflowModel.EventType,
                        IsEnabled = workflowModel.Enabled,
                        ExecuteOnGateway = workflowModel.ExecuteOnGateway,
                        Definition = workflowModel.Definition
                    };
                    request.Id = workflowModel.Id;
                    await Client.PostAsync<CreateUpdateWorkflow>(request);
                });

                return true;
            }
            catch (WebServiceException e)
            {
                webServiceValidator.DisplayErrors(e);
            }

            // Reached only after the post threw a WebServiceException, so the caller sees a failed
            // submit.
            return false;
        }
    }
}
