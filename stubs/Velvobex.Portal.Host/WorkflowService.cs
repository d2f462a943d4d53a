// Stand-in for the workflow service: keeps the workflows in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Velvobex.Portal.ServiceModel.Objects;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Commands;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Models;

namespace Velvobex.Portal.Host
{
    public static class WorkflowService
    {
        public static void MapWorkflowService(this IEndpointRouteBuilder endpoints)
        {
            var api = endpoints.MapGroup("api");

            api.MapGet("GetWorkflows", (string nameContains, string orderBy, int skip, int take, ConcurrentDictionary<string, WorkflowModel> workflows) =>
            {
                var matches = workflows.Values
                    .Where(w => string.IsNullOrEmpty(nameContains) || (w.Name ?? "").Contains(nameContains, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                if (!string.IsNullOrEmpty(orderBy))
                {
                    var property = typeof(WorkflowModel).GetProperty(orderBy);
                    matches = matches.OrderBy(property.GetValue).ToList();
                }
                return new QueryResponse<WorkflowModel> { Results = matches.Skip(skip).Take(take).ToList(), Total = matches.Count };
            });

            api.MapGet("GetWorkflowById", (string workflowId, ConcurrentDictionary<string, WorkflowModel> workflows) =>
                workflows.TryGetValue(workflowId, out var workflow)
                    ? Results.Ok(new QuerySingleton<WorkflowModel> { Item = workflow })
                    : Results.NotFound());

            api.MapPost("CreateUpdateWorkflow", (CreateUpdateWorkflow request, ConcurrentDictionary<string, WorkflowModel> workflows) =>
            {
                if (string.IsNullOrWhiteSpace(request.Name))
                {
                    return Results.ValidationProblem(new Dictionary<string, string[]> { ["Name"] = new[] { "A workflow needs a name." } });
                }
                workflows[request.Id] = new WorkflowModel
                {
                    Id = request.Id,
                    Name = request.Name,
                    EventType = request.EventType,
                    Definition = request.Definition,
                    Enabled = request.IsEnabled,
                    ExecuteOnGateway = request.ExecuteOnGateway
                };
                return Results.Ok(request);
            });

            api.MapPost("DeleteWorkflow", (DeleteWorkflow request, ConcurrentDictionary<string, WorkflowModel> workflows) =>
                workflows.TryRemove(request.WorkflowId, out _) ? Results.Ok(request) : Results.NotFound());
        }
    }
}
