/*
 * Lets the user filter designs by system and status, then pick from a list of designs and then of
 * their versions, all driven by the injected SelectDesignVersionViewModel. The view model's
 * CurrentView decides what renders: the filter form for any view other than ListDesignVersions,
 * plus ListDesigns or ListDesignVersions beneath it, each given the same view model. A valid form
 * submit calls ListDesignsAsync. Selection and cancel events raised by the view model are relayed
 * to the parent through the OnDesignVersionSelected and OnSelectionCancelled parameters; handlers
 * are attached after InitialiseAsync and removed in Dispose.
 */
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class SelectDesignVersion
		: ComponentBase, IDisposable
  {

    [Inject]
		private SelectDesignVersionViewModel _vm { get; set; }
		/// <summary>
		/// Invoked with the view model's event args when it reports a selection; if the parent sets
		/// no callback, invoking it does nothing.
		/// </summary>
		[Parameter]
		public EventCallback<SelectedDesignVersionEventArgs> OnDesignVersionSelected { get; set; }

		/// <summary>
		/// Fires when item selection is cancelled
		/// </summary>
		[Parameter]
		public EventCallback OnSelectionCancelled { get; set; }
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    // The form shows whenever the view isn't ListDesignVersions, so with CurrentView equal to
    // ListDesigns both this form and the ListDesigns component below render, keeping the filters
    // visible above the results.
    if (_vm.CurrentView != CalneDor.UIOrchestration.Design.SelectDesignVersionViewModel.AvailableViews.ListDesignVersions)
    {
      __builder.AddMarkupContent(0, "\t");
      __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(1);
      // The view model itself is the form model, so DataAnnotationsValidator checks the data
      // annotations on its properties, including SystemId and DesignVersionStatusId.
      __builder.AddAttribute(2, "Model", _vm);
      // OnValidSubmit fires only once validation passes; ListDesignsAsync then receives the form's
      // EditContext.
      __builder.AddAttribute(3, "OnValidSubmit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, _vm.ListDesignsAsync)));
      __builder.AddAttribute(4, "autocomplete", "off");
      // The EditContext arrives as context but the body doesn't use it; fields read and write the
      // view model directly.
      __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder2) => {
        __builder2.AddMarkupContent(6, "\r\n\t\t");
        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(7);
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(8, "\r\n\t\t");
        __builder2.OpenElement(9, "div");
        __builder2.AddMarkupContent(10, "\r\n\t\t\t");
        __builder2.OpenElement(11, "div");
        __builder2.AddAttribute(12, "class", "form-field");
        __builder2.AddMarkupContent(13, "\r\n\t\t\t\t");
        __builder2.AddMarkupContent(14, "<label for=\"SystemId\" class=\"form-label\">System:</label>\r\n\t\t\t\t");
        __builder2.OpenElement(15, "div");
        __builder2.AddAttribute(16, "class", "form-input-container");
        __builder2.AddMarkupContent(17, "\r\n\t\t\t\t\t");
        __builder2.OpenComponent<CalneDor.Blazor.WebUI.Components.Shared.SystemSelector>(18);
        __builder2.AddAttribute(19, "Id", "SystemId");
        // aria-describedby points at the systemIdMessages div below, so assistive technology reads
        // the validation message with the selector.
        __builder2.AddAttribute(20, "aria-describedby", "systemIdMessages");
        __builder2.AddAttribute(21, "class", "form-input system-select");
        __builder2.AddAttribute(22, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(_vm.SystemId));
        // Two-way binding: ValueChanged writes the chosen int back into _vm.SystemId, and
        // ValueExpression identifies that field to the EditContext for validation.
        __builder2.AddAttribute(23, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _vm.SystemId = __value, _vm.SystemId))));
        __builder2.AddAttribute(24, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Int32>>>((() => _vm.SystemId)));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(25, "\r\n\t\t\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(26, "\r\n\t\t\t\t");
        __builder2.OpenElement(27, "div");
        __builder2.AddAttribute(28, "id", "systemIdMessages");
        __builder2.AddMarkupContent(29, "\r\n\t\t\t\t\t");
        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<System.Int32>>(30);
        // For must name the same property as ValueExpression above, otherwise errors for SystemId
        // would not show here.
        __builder2.AddAttribute(31, "For", (System.Linq.Expressions.Expression<System.Func<System.Int32>>)(() => _vm.SystemId));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(32, "\r\n\t\t\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(33, "\r\n\t\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(34, "\r\n\t\t\t");
        __builder2.OpenElement(35, "div");
        __builder2.AddAttribute(36, "class", "form-field");
        __builder2.AddMarkupContent(37, "\r\n\t\t\t\t");
        __builder2.AddMarkupContent(38, "<label for=\"StatusId\" class=\"form-label\">Status:</label>\r\n\t\t\t\t");
        __builder2.OpenElement(39, "div");
        __builder2.AddAttribute(40, "class", "form-input-container");
        __builder2.AddMarkupContent(41, "\r\n\t\t\t\t\t");
        __builder2.OpenComponent<CalneDor.Blazor.WebUI.Components.Shared.DesignVersionStatusSelector>(42);
        __builder2.AddAttribute(43, "Id", "StatusId");
        __builder2.AddAttribute(44, "aria-describedby", "statusIdMessages");
        __builder2.AddAttribute(45, "class", "form-input status-select");
        // Status is bound as Int16, unlike the Int32 system id, so the selector, ValueChanged
        // callback and ValidationMessage type arguments must all stay Int16.
        __builder2.AddAttribute(46, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int16>(_vm.DesignVersionStatusId));
        __builder2.AddAttribute(47, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int16>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int16>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _vm.DesignVersionStatusId = __value, _vm.DesignVersionStatusId))));
        __builder2.AddAttribute(48, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Int16>>>((() => _vm.DesignVersionStatusId)));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(49, "\r\n\t\t\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(50, "\r\n\t\t\t\t");
        __builder2.OpenElement(51, "div");
        __builder2.AddAttribute(52, "id", "statusIdMessages");
        __builder2.AddMarkupContent(53, "\r\n\t\t\t\t\t");
        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<System.Int16>>(54);
        __builder2.AddAttribute(55, "For", (System.Linq.Expressions.Expression<System.Func<System.Int16>>)(() => _vm.DesignVersionStatusId));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(56, "\r\n\t\t\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(57, "\r\n\t\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(58, "\r\n\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(59, "\r\n\t\t");
        __builder2.OpenElement(60, "div");
        __builder2.AddAttribute(61, "class", "action-buttons");
        // The submit input runs EditForm validation and then OnValidSubmit; the Cancel button
        // below is type button so clicking it never submits the form.
        __builder2.AddMarkupContent(62, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Search\">\r\n\t\t\t");
        __builder2.OpenElement(63, "button");
        __builder2.AddAttribute(64, "type", "button");
        // Cancel goes to the view model's CancelAsync; the parent hears of it only when the view
        // model raises OnSelectionCancelled, relayed by OnCancelled.
        __builder2.AddAttribute(65, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, _vm.CancelAsync));
        __builder2.AddAttribute(66, "class", "btn btn-outline-secondary");
        __builder2.AddContent(67, "Cancel");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(68, "\r\n\t\t");
        __builder2.CloseElement();
        __builder2.AddMarkupContent(69, "\r\n\t");
      }
      ));
      __builder.CloseComponent();
      __builder.AddMarkupContent(70, "\r\n");
    }
    __builder.AddMarkupContent(71, "\r\n");
    // These checks are independent of the form check; with CurrentView equal to ListDesignVersions
    // the form is hidden and only ListDesignVersions renders.
    if (_vm.CurrentView == CalneDor.UIOrchestration.Design.SelectDesignVersionViewModel.AvailableViews.ListDesigns)
    {
      __builder.AddMarkupContent(72, "\t");
      __builder.OpenComponent<CalneDor.Blazor.WebUI.Components.Design.ListDesigns>(73);
      __builder.AddAttribute(74, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<CalneDor.UIOrchestration.Design.SelectDesignVersionViewModel>(_vm));
      __builder.CloseComponent();
      __builder.AddMarkupContent(75, "\r\n");
    }
    __builder.AddMarkupContent(76, "\r\n");
    if (_vm.CurrentView == CalneDor.UIOrchestration.Design.SelectDesignVersionViewModel.AvailableViews.ListDesignVersions)
    {
      __builder.AddMarkupContent(77, "\t");
      __builder.OpenComponent<CalneDor.Blazor.WebUI.Components.Design.ListDesignVersions>(78);
      __builder.AddAttribute(79, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<CalneDor.UIOrchestration.Design.SelectDesignVersionViewModel>(_vm));
      __builder.CloseComponent();
      __builder.AddMarkupContent(80, "\r\n");
    }
  }
    protected override async Task OnInitializedAsync()
    {
      await base.OnInitializedAsync();
      await _vm.InitialiseAsync();
      // Each of these three handlers has a matching removal in Dispose, so a view model that
      // outlives this component stops calling into it.
      _vm.OnViewChanged += OnViewChanged;
      _vm.OnDesignVersionSelected += OnSelected;
      _vm.OnSelectionCancelled += OnCancelled;
    }

    private void OnViewChanged()
    {
      StateHasChanged();
    }

    private async Task OnSelected(SelectedDesignVersionEventArgs e)
    {
      // Passes the view model's selection to the parent's callback unchanged.
      await OnDesignVersionSelected.InvokeAsync(e);
    }

    private async Task OnCancelled()
    {
      // The parent's OnSelectionCancelled is a non-generic EventCallback, so a plain EventArgs is
      // passed only as the argument object.
      await OnSelectionCancelled.InvokeAsync(new EventArgs());
    }
    /// <inheritdoc />
    public void Dispose()
    {
      _vm.OnViewChanged -= OnViewChanged;
      _vm.OnDesignVersionSelected -= OnSelected;
      _vm.OnSelectionCancelled -= OnCancelled;
    }
	}
}
