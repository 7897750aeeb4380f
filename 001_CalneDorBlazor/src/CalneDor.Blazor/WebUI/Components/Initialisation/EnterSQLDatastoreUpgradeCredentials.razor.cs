/*
 * Renders a Blazor form for the SQL connection details used for a datastore upgrade, with the
 * render tree built by hand instead of Razor markup. The EditForm binds to ViewModel.Model, which
 * OnParametersSetAsync casts to ISQLConnectionStringEdit so that the field lambdas can read and
 * write it. A valid submit calls ViewModel.AttemptUpgradesAsync. RenderFormContent builds each
 * field through RenderField, leaves out the user name and password fields while integrated
 * security is ticked, and lists ViewModel.ConnectionEditResults as error lines.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using CalneDor.UIOrchestration.Initialisation;
using CalneDor.Core.Initialisation;

namespace CalneDor.Blazor.WebUI.Components.Initialisation {
	public class EnterSQLDatastoreUpgradeCredentials : ComponentBase {
		/// <summary>
		/// This is the same object as ViewModel.Model, typed as the edit interface. It stays null
		/// until OnParametersSetAsync runs, and the field lambdas dereference it.
		/// </summary>
		private ISQLConnectionStringEdit Model { get; set; }

		[Parameter]
		public ManageDatastoreUpgradesViewModel ViewModel { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder) {
			builder.AddMarkupContent(0, "<h3>Perform Datastore Upgrades</h3>");
			builder.AddMarkupContent(1, "<h4>Your datastore is out of date, and must be upgraded before you can use the application.</h4>");
			builder.OpenElement(2, "div");
			builder.AddMarkupContent(3, "<h5>Enter the connection details we should use to upgrade the datastore.</h5>");
			builder.AddMarkupContent(4, "<div class=\"form-field\"><div class=\"form-label\">Purpose:</div>Data store upgrades.</div>");
			builder.AddMarkupContent(5, "<div class=\"form-field\"><div class=\"form-label\">Security Requirements:</div><b>Very high</b>; this connection must grant the ability to modify the datastore's structure.</div>");
			builder.AddMarkupContent(6, "<div class=\"form-field\"><div class=\"form-label\">Storage:</div>This information is never stored; you will be asked to provide it each time an upgrade is required.</div>");
			builder.AddMarkupContent(7, "<div class=\"form-field\"><div class=\"form-label\">Recommendation:</div>Use a highly privileged account for this purpose; one which allows creation and modification of schemas, tables, stored procedures, views and security.</div>");
			builder.AddMarkupContent(8, "<div class=\"form-field\"><div>We ask for these additional credentials for each upgrade. We do this so that you can run with fewer permissions for day to day operations, escalating privileges to a higher level only when absolutely required.</div></div>");

			builder.OpenComponent<EditForm>(9);
			builder.AddAttribute(10, "Model", ViewModel.Model);
			// EditForm calls this only after DataAnnotationsValidator finds no errors. The
			// Func<Task> overload discards the EditContext argument.
			builder.AddAttribute(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(ViewModel.AttemptUpgradesAsync)));
			builder.AddAttribute(12, "autocomplete", "off");
			// The cast makes the method group a RenderFragment<EditContext>, so EditForm passes
			// its own EditContext into the form body.
			builder.AddAttribute(13, "ChildContent", (RenderFragment<EditContext>)RenderFormContent);
			builder.CloseComponent();

			builder.CloseElement();
		}

		/// <summary>
		/// The sequence numbers 20 to 32 belong to this fragment's builder. RenderField wraps each
		/// field in a region, so its inner numbers do not clash with these.
		/// </summary>
		private RenderFragment RenderFormContent(EditContext context) {
			return formBuilder => {
				formBuilder.OpenComponent<DataAnnotationsValidator>(20);
				formBuilder.CloseComponent();

				formBuilder.OpenElement(21, "div");
				RenderField<InputText, string>(formBuilder, 22, "ServerName", "Server Name:", "serverNameMessages", "form-input form-input-med", "server-name", null,
					Model.ServerName, value => Model.ServerName = value, () => Model.ServerName);
				RenderField<InputText, string>(formBuilder, 23, "DatabaseName", "Database Name:", "databaseNameMessages", "form-input form-input-med", "database-name", null,
					Model.DatabaseName, value => Model.DatabaseName = value, () => Model.DatabaseName);
				RenderField<InputCheckbox, bool>(formBuilder, 24, "UseTrustedConnection", "Use Integrated Security:", "useTrustedConnectionMessages", "form-input form-input-checkbox", null, null,
					Model.UseTrustedConnection, value => Model.UseTrustedConnection = value, () => Model.UseTrustedConnection);
				// Ticking the checkbox sets UseTrustedConnection through ValueChanged. The
				// callback is created with this component as its receiver, so the component
				// re-renders and these fields disappear or come back.
				if (!Model.UseTrustedConnection) {
					RenderField<InputText, string>(formBuilder, 25, "UserName", "User Name:", "userNameMessages", "form-input form-input-sm", "user-name", null,
						Model.UserName, value => Model.UserName = value, () => Model.UserName);
					// Passing "password" as the input type makes InputText render a masked entry
					// box.
					RenderField<InputText, string>(formBuilder, 26, "Password", "Password:", "passwordMessages", "form-input form-input-sm", "password", "password",
						Model.Password, value => Model.Password = value, () => Model.Password);
					RenderField<InputText, string>(formBuilder, 27, "ConfirmationPassword", "Confirm Password:", "confirmPasswordMessages", "form-input form-input-sm", "confirm-password", "password",
						Model.ConfirmationPassword, value => Model.ConfirmationPassword = value, () => Model.ConfirmationPassword);
				}
				formBuilder.CloseElement();

				formBuilder.AddMarkupContent(28, "<div><input type=\"submit\" class=\"btn btn-primary\" value=\"Continue\"></div>");

				formBuilder.OpenElement(29, "div");
				// Every message reuses sequence numbers 30 to 32. The diff then matches messages
				// by position, because no keys are set.
				foreach (string message in ViewModel.ConnectionEditResults) {
					formBuilder.OpenElement(30, "div");
					formBuilder.AddAttribute(31, "class", "error");
					formBuilder.AddContent(32, message);
					formBuilder.CloseElement();
				}
				formBuilder.CloseElement();
			};
		}

		/// <summary>
		/// Emits a label, the input component and a ValidationMessage inside one form-field div. A
		/// null autocomplete or inputType leaves that attribute out. Value, ValueChanged and
		/// ValueExpression together give the two-way binding that Blazor input components need.
		/// ValueExpression also lets ValidationMessage find this field's errors.
		/// </summary>
		private void RenderField<TInput, TValue>(RenderTreeBuilder builder, int sequence, string id, string label, string messagesId, string cssClass,
			string autocomplete, string inputType, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression) where TInput : IComponent {
			// The region gives the inner sequence numbers their own scope, so each call can reuse
			// 0 to 20.
			builder.OpenRegion(sequence);

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-field");

			builder.OpenElement(2, "label");
			builder.AddAttribute(3, "for", id);
			builder.AddAttribute(4, "class", "form-label");
			builder.AddContent(5, label);
			builder.CloseElement();

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "form-input-container");
			builder.OpenComponent<TInput>(8);
			builder.AddAttribute(9, "id", id);
			if (inputType != null) {
				builder.AddAttribute(10, "type", inputType);
			}
			// Points at the messages div rendered below, which links the validation text to this
			// input for assistive technology.
			builder.AddAttribute(11, "aria-describedby", messagesId);
			builder.AddAttribute(12, "class", cssClass);
			if (autocomplete != null) {
				builder.AddAttribute(13, "autocomplete", autocomplete);
			}
			builder.AddAttribute(14, "Value", value);
			builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
			builder.AddAttribute(16, "ValueExpression", valueExpression);
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "id", messagesId);
			builder.OpenComponent<ValidationMessage<TValue>>(19);
			builder.AddAttribute(20, "For", valueExpression);
			builder.CloseComponent();
			builder.CloseElement();

			builder.CloseElement();

			builder.CloseRegion();
		}

		/// <summary>
		/// Only defers to the base; no setup happens here.
		/// </summary>
		protected override async Task OnInitializedAsync() {
			await base.OnInitializedAsync();
		}

		protected override Task OnParametersSetAsync() {
			// Runs each time parameters are set, before rendering, so Model follows a replaced
			// ViewModel. The cast throws if the model does not implement ISQLConnectionStringEdit.
			Model = (ISQLConnectionStringEdit) ViewModel.Model;
			return base.OnParametersSetAsync();
		}
	}
}
