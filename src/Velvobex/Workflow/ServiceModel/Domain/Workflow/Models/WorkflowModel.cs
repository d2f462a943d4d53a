/*
 * Shape in which workflows are stored and returned; unlike CreateUpdateWorkflow, its enabled flag
 * is called Enabled.
 */
using Velvobex.Portal.ServiceModel.Objects;

namespace Velvobex.Workflow.ServiceModel.Domain.Workflow.Models
{
    public class WorkflowModel : IdSource<string>
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string EventType { get; set; }
        public string Definition { get; set; }
        public bool Enabled { get; set; }
        public bool ExecuteOnGateway { get; set; }
    }
}
