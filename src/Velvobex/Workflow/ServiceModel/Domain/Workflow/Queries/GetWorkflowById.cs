/*
 * Query for one workflow by WorkflowId; WorkflowService answers 404 when none matches.
 */
namespace Velvobex.Workflow.ServiceModel.Domain.Workflow.Queries
{
    public class GetWorkflowById
    {
        public string WorkflowId { get; set; }
    }
}
