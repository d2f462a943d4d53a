/*
 * Command naming by WorkflowId the workflow to remove.
 */
namespace Velvobex.Workflow.ServiceModel.Domain.Workflow.Commands
{
    public class DeleteWorkflow
    {
        public string WorkflowId { get; set; }
    }
}
