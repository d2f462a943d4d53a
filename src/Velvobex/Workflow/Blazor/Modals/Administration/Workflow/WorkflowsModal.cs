/*
 * Shows an administration modal that lists workflows in a query grid. The grid is fed by the
 * GetWorkflows query, sorted by Name, with 50 rows per page. BuildRenderTree builds the grid along
 * with its filter bar, card, header and no-rows fragments, while BuildColumns supplies the columns
 * and BuildMenu the dropdown for each row. Clicking a row, clicking a card or choosing the Edit
 * menu item navigates to the editor for that workflow's Id, and the add buttons navigate to the
 * editor with no Id. Delete posts a DeleteWorkflow command, then refreshes the grid through the
 * reference captured during rendering.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Velvobex.Portal.Blazor.Shared.Components;
using Velvobex.Portal.Blazor.Shared.Components.Administration;
using Velvobex.Portal.Blazor.Shared.Components.Grids;
using Velvobex.Portal.Blazor.Shared.Components.Grids.Columns;
using Velvobex.Portal.Blazor.Shared.Components.Menus;
using Velvobex.Portal.Blazor.Shared.Components.Modal;
using Velvobex.Portal.Blazor.Shared.Components.Modal.Command;
using Velvobex.Portal.Blazor.Shared.Components.Notification.Interfaces;
using Velvobex.Portal.Blazor.Shared.Extensions;
using Velvobex.Portal.ServiceModel.Attributes;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Commands;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Models;
using Velvobex.Workflow.ServiceModel.Domain.Workflow.Queries;
using Microsoft.Extensions.Localization;

namespace Velvobex.Workflow.Blazor.Modals.Administration.Workflow
{
    /// <summary>
    /// The save button is turned off, so this modal changes nothing itself: it only navigates to
    /// the editor or deletes a workflow.
    /// </summary>
    [AdministrationModal("Workflows", "Configuration", "money-check-edit-alt", ModalSize.Auto, true,
        new[] { "GodMode", "KingMode" }, true, false, Size = ModalSize.FullscreenSmDown,
        HasSaveButton = false)]
    [ModelsModal(typeof(WorkflowModel), "/Settings/Workflows")]
    public class WorkflowsModal : AdministrationComponent
    {
        WebServiceValidator webServiceValidator;
        // Starts as its own instance so the field is never null. The reference capture at the end
        // of BuildRenderTree replaces it with the rendered grid, and OnDelete's Refresh depends on
        // that replacement, which has always happened by the time a menu item can be clicked.
        QueryGrid<WorkflowModel> queryGrid = new QueryGrid<WorkflowModel>();
        [Inject] INotificationService NotificationService { get; set; }
        [Inject] IStringLocalizer<WorkflowsModal> T { get; set; }

        // Sequence numbers are fixed literals so Blazor's diffing can match each frame to the same
        // place in code across renders. Each fragment lambda gets its own builder, so the numbers
        // inside the filter fragment (50 to 83) do not clash with the grid's own attributes.
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Added hidden (ShowOnLoad false), and the capture stores the live instance in Block.
            builder.OpenComponent<Block>(0);
            builder.AddAttribute(1, "ShowOnLoad", false);
            builder.AddComponentReferenceCapture(2, value => Block = (Block)value);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n");

            builder.OpenComponent<QueryGrid<WorkflowModel>>(4);
            builder.AddAttribute(5, "Query", typeof(GetWorkflows));
            builder.AddAttribute(6, "DefaultSort", "Name");
            builder.AddAttribute(7, "PageSize", 50);
            builder.AddAttribute(8, "DefaultPageSize", 50);
            // Activating a row hands its WorkflowModel to OnEdit, so the default action opens that
            // workflow in the editor.
            builder.AddAttribute(9, "DefaultAction", EventCallback.Factory.Create<WorkflowModel>(this, workflow => OnEdit(workflow)));
            builder.AddAttribute(10, "DefaultGridView", true);
            // The method group is cast to RenderFragment, so the grid renders BuildColumns as its
            // column content.
            builder.AddAttribute(11, "Columns", (RenderFragment)BuildColumns);

            // Builds the filter bar from the grid's FilterContext f. The search box both reads and
            // writes the NameContains entry of that context.
            RenderFragment<FilterContext<WorkflowModel>> filter = f => filterBuilder =>
            {
                filterBuilder.OpenElement(50, "ul");
                filterBuilder.AddAttribute(51, "class", "navbar-nav w-100");
                filterBuilder.AddAttribute(52, "style", "flex-direction: row;");

                filterBuilder.OpenElement(53, "li");
                filterBuilder.AddAttribute(54, "class", "nav-item m-1 ml-3 w-auto");
                filterBuilder.OpenElement(55, "div");
                filterBuilder.AddAttribute(56, "class", "form-check form-check-inline form-check-light mb-0 form-group-feedback form-group-feedback-left");
                filterBuilder.OpenElement(57, "input");
                filterBuilder.AddAttribute(58, "type", "search");
                filterBuilder.AddAttribute(59, "class", "form-control wmin-xl-200");
                filterBuilder.AddAttribute(60, "placeholder", T["Global_SearchFilterLabel|Type to filter..."]);
                // FormatValue turns the current NameContains filter into the input's displayed
                // text, so the box keeps what was typed across re-renders.
                filterBuilder.AddAttribute(61, "value", BindConverter.FormatValue(f["NameContains"].Filter));
                // Binds on oninput rather than onchange, so every keystroke writes the new text
                // into the NameContains filter instead of waiting for the box to lose focus.
                filterBuilder.AddAttribute(62, "oninput", EventCallback.Factory.CreateBinder(this, value => f["NameContains"].Filter = value, f["NameContains"].Filter));
                // Tells the renderer that the value attribute is updated by the event above, so
                // diffing keeps the browser's value in step with the bound filter.
                filterBuilder.SetUpdatesAttributeName("value");
                filterBuilder.CloseElement();
                filterBuilder.AddMarkupContent(63, "\r\n                    ");
                filterBuilder.AddMarkupContent(64, "<div class=\"form-control-feedback\"><i class=\"far fa-search text-muted font-size-base\"></i></div>");
                filterBuilder.CloseElement();
                filterBuilder.CloseElement();
                filterBuilder.AddMarkupContent(65, "\r\n            ");

                filterBuilder.OpenElement(66, "GlobalSearchFilter");
                filterBuilder.AddAttribute(67, "TGridModel", "WorkflowModel");
                filterBuilder.AddAttribute(68, "Filter", "NameContains");
                filterBuilder.CloseElement();
                filterBuilder.AddMarkupContent(69, "\r\n            ");

                filterBuilder.OpenElement(70, "li");
                filterBuilder.AddAttribute(71, "class", "nav-item m-1 w-auto ml-auto");
                // Two add buttons share OnCreate: through the responsive display classes, this one
                // with its text shows on medium and larger screens, and the icon-only one below
                // shows on smaller screens.
                filterBuilder.OpenElement(72, "button");
                filterBuilder.AddAttribute(73, "type", "button");
                filterBuilder.AddAttribute(74, "class", "btn btn-primary d-none d-md-inline");
                filterBuilder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCreate()));
                filterBuilder.AddMarkupContent(76, "<i class=\"far fa-plus mr-2\"></i> ");
                filterBuilder.AddContent(77, T["AddWorkflowButton|Add Workflow"]);
                filterBuilder.CloseElement();
                filterBuilder.AddMarkupContent(78, "\r\n                ");
                filterBuilder.OpenElement(79, "button");
                filterBuilder.AddAttribute(80, "type", "button");
                filterBuilder.AddAttribute(81, "class", "btn btn-primary d-inline d-md-none");
                filterBuilder.AddAttribute(82, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCreate()));
                filterBuilder.AddMarkupContent(83, "<i class=\"far fa-plus\"></i>");
                filterBuilder.CloseElement();
                filterBuilder.CloseElement();

                filterBuilder.CloseElement();
            };
            builder.AddAttribute(49, "Filter", filter);

            // An empty header fragment, so the card view renders no header content.
            RenderFragment<HeaderContext<WorkflowModel>> cardHeader = context => headerBuilder => { };
            builder.AddAttribute(84, "CardHeader", cardHeader);

            // Each card is clickable, and its closure captures that card's own workflow, so the
            // click edits the right row.
            RenderFragment<WorkflowModel> card = workflow => cardBuilder =>
            {
                cardBuilder.OpenElement(86, "div");
                cardBuilder.AddAttribute(87, "class", "col-sm-12 col-md-6 col-xl-4");
                cardBuilder.OpenElement(88, "div");
                cardBuilder.AddAttribute(89, "class", "card card-body cursor-pointer");
                cardBuilder.AddAttribute(90, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnEdit(workflow)));
                cardBuilder.CloseElement();
                cardBuilder.CloseElement();
            };
            builder.AddAttribute(85, "Card", card);

            // Shown when the query returns no rows; it is a single td spanning the row, holding
            // the localized no-data message.
            RenderFragment noRows = noRowsBuilder =>
            {
                noRowsBuilder.OpenElement(92, "td");
                noRowsBuilder.AddAttribute(93, "class", "d-inline-block col-12");
                noRowsBuilder.AddContent(94, T["Global_NoDataFoundMessage|No Data Found"]);
                noRowsBuilder.CloseElement();
            };
            builder.AddAttribute(91, "NoRows", noRows);

            // Swaps the placeholder grid in the queryGrid field for the rendered instance so
            // OnDelete can refresh what is actually on screen.
            builder.AddComponentReferenceCapture(95, value => queryGrid = (QueryGrid<WorkflowModel>)value);
            builder.CloseComponent();
        }

        // Adds the menu column first, then the Name, EventType, ExecuteOnGateway and Enabled
        // columns. The bool columns use PropertyColumn with bool as the value type.
        void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MenuColumn<WorkflowModel>>(12);
            // The indexer returns a LocalizedString, and the cast converts it to the plain string
            // that the Name attribute is given.
            builder.AddAttribute(13, "Name", (string)T["Global_ButtonEdit|Edit"]);
            builder.AddAttribute(14, "Size", 1);
            RenderFragment<WorkflowModel> menu = BuildMenu;
            builder.AddAttribute(15, "Menu", menu);
            builder.CloseComponent();
            builder.AddMarkupContent(33, "\r\n        \r\n        ");

            builder.OpenComponent<PropertyColumn<WorkflowModel, string>>(34);
            // The property is passed as an expression tree rather than a compiled delegate, and
            // the cast is needed because a lambda alone has no type for AddAttribute.
            builder.AddAttribute(35, "Property", (Expression<Func<WorkflowModel, string>>)(t => t.Name));
            builder.AddAttribute(36, "Size", 6);
            builder.CloseComponent();
            builder.AddMarkupContent(37, "\r\n        ");

            builder.OpenComponent<PropertyColumn<WorkflowModel, string>>(38);
            builder.AddAttribute(39, "Property", (Expression<Func<WorkflowModel, string>>)(t => t.EventType));
            builder.AddAttribute(40, "Size", 6);
            builder.CloseComponent();
            builder.AddMarkupContent(41, "\r\n        ");

            builder.OpenComponent<PropertyColumn<WorkflowModel, bool>>(42);
            builder.AddAttribute(43, "Property", (Expression<Func<WorkflowModel, bool>>)(t => t.ExecuteOnGateway));
            builder.AddAttribute(44, "Size", 4);
            builder.CloseComponent();
            builder.AddMarkupContent(45, "\r\n        ");

            builder.OpenComponent<PropertyColumn<WorkflowModel, bool>>(46);
            builder.AddAttribute(47, "Property", (Expression<Func<WorkflowModel, bool>>)(t => t.Enabled));
            builder.AddAttribute(48, "Size", 4);
            builder.CloseComponent();
        }

        // Called once per row with that row's workflow. Both item callbacks close over the
        // workflow, so Edit and Delete always act on the row whose menu was opened.
        RenderFragment BuildMenu(WorkflowModel workflow)
        {
            return menuBuilder =>
            {
                menuBuilder.OpenComponent<DropdownMenu>(16);
                menuBuilder.AddAttribute(17, "Icon", "bars");
                menuBuilder.AddAttribute(18, "DropdownDirection", "left");
                RenderFragment items = itemsBuilder =>
                {
                    itemsBuilder.OpenComponent<DropdownItem>(20);
                    itemsBuilder.AddAttribute(21, "Icon", "edit");
                    itemsBuilder.AddAttribute(22, "OnClick", EventCallback.Factory.Create(this, () => OnEdit(workflow)));
                    itemsBuilder.AddAttribute(23, "IconColour", "warning");
                    RenderFragment editText = textBuilder => textBuilder.AddContent(25, T["GridEdit|Edit"]);
                    itemsBuilder.AddAttribute(24, "ChildContent", editText);
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(26, "\r\n                    ");

                    itemsBuilder.OpenComponent<DropdownItem>(27);
                    itemsBuilder.AddAttribute(28, "Icon", "trash-alt");
                    itemsBuilder.AddAttribute(29, "OnClick", EventCallback.Factory.Create(this, () => OnDelete(workflow)));
                    itemsBuilder.AddAttribute(30, "IconColour", "danger");
                    RenderFragment deleteText = textBuilder => textBuilder.AddContent(32, T["GridDelete|Delete"]);
                    itemsBuilder.AddAttribute(31, "ChildContent", deleteText);
                    itemsBuilder.CloseComponent();
                };
                menuBuilder.AddAttribute(19, "ChildContent", items);
                menuBuilder.CloseComponent();
            };
        }

        // Goes to the editor route with no Id segment, which is the only difference from OnEdit.
        async Task OnCreate()
        {
            Navigation.NavigateTo("/Settings/Workflow/Editor");
        }

        // Appends the model's Id to the editor route; for example, Id 42 gives
        // "/Settings/Workflow/Editor/42". A null model throws before navigation.
        async Task OnEdit(WorkflowModel model)
        {
            Navigation.NavigateTo("/Settings/Workflow/Editor/" + model.Id);
        }

        // The steps run in order: the delete is posted first, then the success notice is shown,
        // then the grid is reloaded. If PostAsync throws, the exception propagates, so neither the
        // notice nor the refresh happens.
        async Task OnDelete(WorkflowModel model)
        {
            await Client.PostAsync<DeleteWorkflow>(new DeleteWorkflow() {WorkflowId = model.Id});
            NotificationService.ShowSuccess(T["WorkflowDeletedMessage|Workflow deleted"]);
            await queryGrid.Refresh();
        }
    }
}
