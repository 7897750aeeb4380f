/*
 * Uses bUnit to render a Blazor EditForm around a new data structure, with CslaValidator and
 * CslaValidationMessages wired to its name. It checks that broken CSLA rules block OnValidSubmit
 * and are shown as messages until the object is valid.
 */
using Bunit;
using CalneDor.Core.Design;
using Csla.Blazor;
using Microsoft.AspNetCore.Components.Forms;
using Xunit;

namespace CalneDor.Tests.Core;

public class ValidationComponentTests
{
	[Fact]
	public async Task Form_ShowsTheBrokenRules_AndSubmitsOnlyWhenTheObjectIsValid()
	{
		new CoreStore().Use();
		var edit = await DataStructureEdit.NewDataStructureAsync(7);
		var validSubmits = 0;
		using var context = new BunitContext();
		var form = context.Render<EditForm>(p => p
			.Add(f => f.Model, edit)
			.Add(f => f.OnValidSubmit, () => validSubmits++)
			.Add(f => f.ChildContent, _ => builder =>
			{
				builder.OpenComponent<CslaValidator>(0);
				builder.CloseComponent();
				builder.OpenComponent<CslaValidationMessages<string>>(1);
				builder.AddAttribute(2, "WrapperId", "NameMessages");
				builder.AddAttribute(3, "WrapperClass", "form-validation-messages");
				// The For expression tells the messages component which property's broken rules to
				// list.
				builder.AddAttribute(4, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => edit.DataStructureName));
				builder.CloseComponent();
			}));

		form.Find("form").Submit();
		Assert.Equal(0, validSubmits);
		Assert.Contains("required", form.Find("#NameMessages.form-validation-messages").TextContent);

		edit.DataStructureName = "Customer";
		// The property was set outside the form, so it is rendered again before the second submit.
		form.Render();
		form.Find("form").Submit();
		Assert.Equal(1, validSubmits);
		Assert.Empty(form.Find("#NameMessages").TextContent);
	}
}
