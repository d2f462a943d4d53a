/*
 * Empty component class in the Blazor namespace; it declares no members.
 */
using Microsoft.AspNetCore.Components;

namespace Velvobex.Workflow.Blazor
{
    public class _Imports : ComponentBase
    {
    }
}
