/*
 * Grid query for a page of workflows whose Name contains NameContains, ignoring case in
 * WorkflowService.
 */
using Velvobex.Portal.ServiceModel.Objects;

namespace Velvobex.Workflow.ServiceModel.Domain.Workflow.Queries
{
    public class GetWorkflows : GridQuery
    {
        public string NameContains { get; set; }
    }
}
