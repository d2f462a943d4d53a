// Stand-in for the portal host: the module's pages, a configured user, the workflow service.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Velvobex.Portal.Blazor.Shared.Extensions;
using Velvobex.Portal.Host;
using Velvobex.Portal.Host.Components;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Models;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAuthentication(PortalAuthenticationHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, PortalAuthenticationHandler>(PortalAuthenticationHandler.SchemeName, null);
builder.Services.AddAuthorization();
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddVelvobexPortal(new HttpClient { BaseAddress = new Uri(builder.Configuration["Portal:ApiBaseUrl"]) });
builder.Services.AddSingleton(new ConcurrentDictionary<string, WorkflowModel>());

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapWorkflowService();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(Routes.Modules);
app.Run();
