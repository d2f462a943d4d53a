/*
 * Command carrying a workflow's fields; WorkflowService stores it under Id as a WorkflowModel,
 * with IsEnabled becoming Enabled.
 */
using Velvobex.Portal.ServiceModel.Objects;

namespace Velvobex.Workflow.ServiceModel.Domain.Workflow.Commands
{
    public class CreateUpdateWorkflow : IdSource<string>
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string EventType { get; set; }
        public bool IsEnabled { get; set; }
        public bool ExecuteOnGateway { get; set; }
        public string Definition { get; set; }
    }
}
