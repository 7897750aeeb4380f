/*
 * Tests the languages page. A language is added with its separators, operators and parameter
 * template, one of its data type conversions is edited, and the language is deleted; the saved
 * conversion is read back through LanguageEdit. A second test submits a language code containing
 * '#' and expects a validation message and no new language.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Languages;
using CalneDor.Core.Languages;
using Xunit;

namespace CalneDor.Tests.Settings;

public class LanguagesTests
{
	[Fact]
	public async Task ManageLanguages_AddsALanguage_EditsADataTypeConversion_AndDeletesIt()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "languages");

		var page = context.Render<ManageLanguages>();
		page.ClickButton("Add");
		page.Enter("LanguageCode", "PYTHON");
		page.Enter("LanguageName", "Python");
		page.Enter("ParameterSeparator", ", ");
		page.Enter("ObjectToPropertySeparator", ".");
		page.Enter("ParameterDefinitionTemplate", "{{parameterName}}: {{typeName}}");
		page.Enter("LogicalANDOperator", "and");
		page.Enter("LogicalOROperator", "or");
		page.Enter("EqualityOperator", "==");
		page.SubmitForm();
		page.WaitForText("Python");

		page = context.Render<ManageLanguages>();
		// Index 1 selects the second Edit button, which this test takes to be Python's. The Delete
		// at index 1 below relies on the same position.
		page.ClickButton("Edit", 1);
		page.WaitForText("Data Types:");
		// Inside the language editor, the first Edit button opens a data type conversion. Both
		// forms are then submitted, the conversion first.
		page.ClickButton("Edit");
		page.Enter("DataTypeNamingTemplate", "bool");
		page.SubmitForm();
		page.WaitForText("Data Types:");
		page.SubmitForm();
		page.WaitForText("Edit Languages");

		var python = (await LanguageList.GetLanguageListAsync()).Single(l => l.LanguageCode == "PYTHON");
		var saved = await LanguageEdit.GetLanguageEditAsync(python.LanguageId);
		Assert.Contains(saved.DataTypeConversions, c => c.DataTypeNamingTemplate == "bool");

		page.ClickButton("Delete", 1);
		page.WaitForAssertion(() => Assert.DoesNotContain("Python", page.Markup));
	}

	[Fact]
	public async Task ManageLanguages_RefusesALanguageCodeOutsideItsCharacterSet()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "languagerules");

		var page = context.Render<ManageLanguages>();
		page.ClickButton("Add");
		page.Enter("LanguageCode", "C#");
		page.SubmitForm();

		Assert.NotEmpty(page.MessagesFor("LanguageCodeMessages"));
		// The count stays at 2, the number of languages present before the refused add.
		Assert.Equal(2, (await LanguageList.GetLanguageListAsync()).Count);
	}
}
