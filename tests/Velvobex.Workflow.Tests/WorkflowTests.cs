/*
 * Renders the workflow pages with bUnit against the portal host, run in process by
 * WebApplicationFactory, so ServiceClient calls reach WorkflowService's in-memory store. xUnit
 * makes a new instance, and so a new host with an empty store, for each test. Tests seed workflows
 * through ServiceClient, drive the rendered component, then check grid cells, the store and the
 * recorded navigations; rendering waits on HTTP, hence WaitForAssertion and WaitForElement.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Velvobex.Portal.Blazor.Shared.Extensions;
using Velvobex.Portal.Blazor.Shared.Infrastructure;
using Velvobex.Portal.ServiceModel.Objects;
using Velvobex.Workflow.Blazor.Modals.Administration.Workflow;
using Velvobex.Workflow.Blazor.Pages.Workflow;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Commands;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Models;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Queries;
using Xunit;

namespace Velvobex.Workflow.Tests
{
    public class WorkflowTests : BunitContext
    {
        private readonly WebApplicationFactory<Program> host = new();
        private readonly ServiceClient client;

        public WorkflowTests()
        {
            // AddVelvobexPortal registers ServiceClient as a singleton over the factory's
            // HttpClient, so the rendered components and this client share it.
            Services.AddVelvobexPortal(host.CreateClient());
            client = Services.GetRequiredService<ServiceClient>();
        }

        /// <summary>
        /// Posts only Id and Name; WorkflowService rejects a blank name, and every caller here
        /// passes one.
        /// </summary>
        private Task Save(string id, string name) =>
            client.PostAsync<CreateUpdateWorkflow>(new CreateUpdateWorkflow { Id = id, Name = name });

        /// <summary>
        /// Take = 50 caps the page; without OrderBy the results come in the dictionary's order, so
        /// callers check only Single or Empty.
        /// </summary>
        private async Task<WorkflowModel[]> Stored() =>
            (await client.GetAsync<QueryResponse<WorkflowModel>>(new GetWorkflows { Take = 50 }, null)).Results.ToArray();

        private static string[] Rows(IRenderedComponent<WorkflowsModal> cut) =>
            cut.FindAll("tbody td:nth-child(2)").Select(td => td.TextContent).ToArray();

        /// <summary>
        /// bUnit's History lists the newest navigation first, so Reverse yields them in the order
        /// they happened.
        /// </summary>
        private string[] Visited() =>
            Services.GetRequiredService<BunitNavigationManager>().History.Select(h => h.Uri).Reverse().ToArray();

        [Fact]
        public async Task ListsWorkflowsSortedByNameAndFiltersThem()
        {
            await Save("1", "Gamma");
            await Save("2", "alpha");
            await Save("3", "Beta");
            var cut = Render<WorkflowsModal>();
            // An ordinal sort would give Beta, Gamma, alpha; the expected order is the
            // culture-aware one that string.CompareTo gives, which WorkflowService's OrderBy on
            // the property value uses.
            cut.WaitForAssertion(() => Assert.Equal(new[] { "alpha", "Beta", "Gamma" }, Rows(cut)));

            // 'ET' matches only Beta, since WorkflowService's name match ignores case.
            await cut.InvokeAsync(() => cut.Find("input[type=search]").Input("ET"));
            cut.WaitForAssertion(() => Assert.Equal(new[] { "Beta" }, Rows(cut)));
            await cut.InvokeAsync(() => cut.Find("input[type=search]").Input("none"));
            cut.WaitForAssertion(() => Assert.Equal("No Data Found", cut.Find("tbody").TextContent));
        }

        [Fact]
        public async Task AddAndEditOpenTheEditor()
        {
            await Save("7", "Alpha");
            var cut = Render<WorkflowsModal>();
            cut.WaitForElement("tbody td:nth-child(2)");
            // On the renderer's thread, no render under way can replace a handler between Find and Click.
            await cut.InvokeAsync(() =>
            {
                cut.FindAll("button.btn-primary")[0].Click();
                cut.FindAll("button.btn-primary")[1].Click();
                cut.Find("tbody td:nth-child(2)").Click();
                cut.Find(".dropdown-toggle").Click();
                cut.Find(".dropdown-item").Click();
                cut.Find(".grid-view-switch").Click();
                cut.Find(".card").Click();
            });

            var editor = "/Settings/Workflow/Editor";
            // Seven clicks give five navigations: both primary buttons open an empty editor, and
            // the name cell, the first menu item and the card open workflow 7, while the menu
            // toggle and the view switch add none.
            Assert.Equal(new[] { editor, editor, editor + "/7", editor + "/7", editor + "/7" }, Visited());
        }

        [Fact]
        public async Task EditorLoadsAndSavesAChangedWorkflow()
        {
            await Save("7", "Alpha");
            var cut = Render<WorkflowEditor>(p => p.Add(e => e.Id, "7"));
            cut.WaitForAssertion(() => Assert.Equal("Alpha", cut.Find("input").GetAttribute("value")));

            await cut.InvokeAsync(() =>
            {
                cut.Find("input").Change("Renamed");
                // Returning ClickAsync's task makes InvokeAsync wait for the save to finish before
                // Stored reads the store.
                return cut.Find("button.btn-success").ClickAsync(new MouseEventArgs());
            });
            // The save reused Id 7, so it replaced the entry rather than adding one, and Single
            // holds.
            Assert.Equal("Renamed", (await Stored()).Single().Name);
        }

        [Fact]
        public async Task EditorSavesANewWorkflowAndGoesBack()
        {
            var cut = Render<WorkflowEditor>();
            Assert.Equal("New Workflow", cut.Find("input").GetAttribute("value"));

            await cut.Find("button.btn-success").ClickAsync(new MouseEventArgs());
            cut.Find("button.btn-primary").Click();
            // WorkflowService keeps request.Id as given, so this Guid must come from the editor's
            // request.
            Assert.True(Guid.TryParse((await Stored()).Single().Id, out _));
            Assert.Equal(new[] { "/Settings/Workflows" }, Visited());
        }

        [Fact]
        public async Task SavingWithoutNameShowsTheServiceError()
        {
            var cut = Render<WorkflowEditor>();
            cut.Find("input").Change("");
            // The blank name makes WorkflowService answer with a validation problem; ServiceClient
            // throws WebServiceException with FieldErrors keyed Name, and WebServiceValidator puts
            // that message on the form.
            await cut.Find("button.btn-success").ClickAsync(new MouseEventArgs());

            cut.WaitForAssertion(() => Assert.Equal("A workflow needs a name.", cut.Find(".validation-errors").TextContent.Trim()));
            // The endpoint returns before storing, so nothing was saved.
            Assert.Empty(await Stored());
        }

        [Fact]
        public async Task DeleteRemovesOnlyThatWorkflow()
        {
            await Save("1", "Alpha");
            await Save("2", "Beta");
            var cut = Render<WorkflowsModal>();
            cut.WaitForElement(".dropdown-toggle");
            await cut.InvokeAsync(() =>
            {
                cut.Find(".dropdown-toggle").Click();
                // Item 0 of the menu opens the editor, as AddAndEditOpenTheEditor shows, so item 1
                // deletes; the first toggle is on Alpha's row, which comes first by name.
                cut.FindAll(".dropdown-item")[1].Click();
            });

            cut.WaitForAssertion(() => Assert.Equal(new[] { "Beta" }, Rows(cut)));
            Assert.Equal("Beta", (await Stored()).Single().Name);
            Assert.Empty(Visited());
        }
    }
}
