// Stand-in: WorkflowsModal.cs imports this namespace and uses nothing in it; this empty type only
// makes the namespace exist.
namespace Velvobex.Portal.Blazor.Shared.Components.Modal.Command
{
    public class ModalCommand
    {
    }
}
