/*
 * Checks that each named character set attribute accepts one sample string and rejects another,
 * and treats an empty string and null as valid. An unknown set name throws, and NormaliseName
 * keeps only characters allowed in file names.
 */
using CalneDor.Core.Templating;
using CalneDor.Validation.Core;
using Xunit;

namespace CalneDor.Tests.Core;

public class CharacterSetTests
{
	[Theory]
	[InlineData(CharacterSetTypes.LatinAlpha, "CSHARP", "C#")]
	[InlineData(CharacterSetTypes.LatinAlphanumeric, "Initial Testing 2", "C#")]
	[InlineData(CharacterSetTypes.LatinFreeText, "Café, 10% off (£5)!", "Two\nlines")]
	[InlineData(CharacterSetTypes.LatinFreeTextMultiLine, "Two\r\nlines", "Ελληνικά")]
	[InlineData(CharacterSetTypes.TemplateCode, "BI-SCRIB-CSHARP-CSLA-v5_5-EDITABLE_ROOT", "BI SCRIB")]
	[InlineData(CharacterSetTypes.NamingTemplate, "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs", "Name;Drop")]
	[InlineData(CharacterSetTypes.XMLFragment, "<ValidationRules>\n  <Required />\n</ValidationRules>", "<\u0001>")]
	[InlineData(CharacterSetTypes.FullFilePath, "C:\\Templates\\Export 1.zip", "C:\\Templates\\*.zip")]
	[InlineData(CharacterSetTypes.DataStructureName, "Customer_Order", "Customer-Order")]
	[InlineData(CharacterSetTypes.ArtefactName, "MainLayout.razor.css", "Main/Layout")]
	public void CharacterSet_AcceptsItsCharactersAndRejectsOthers(string characterSetName, string accepted, string rejected)
	{
		var attribute = new CharacterSetAttribute(characterSetName);

		// Each row gives one accepted and one rejected string, for example a hyphen rejected in a
		// data structure name where an underscore is accepted.
		Assert.True(attribute.IsValid(accepted));
		Assert.False(attribute.IsValid(rejected));
		Assert.True(attribute.IsValid(""));
		Assert.True(attribute.IsValid(null));
	}

	[Fact]
	public void CharacterSet_UnknownSetName_Throws()
	{
		// The lambda both builds the attribute and validates, so the test passes whether the
		// constructor or IsValid throws.
		Assert.Throws<ArgumentOutOfRangeException>(() => new CharacterSetAttribute("Klingon").IsValid("text"));
	}

	[Fact]
	public void NormaliseName_KeepsOnlyFileNameCharacters()
	{
		// Spaces, the colon, the slash and the asterisk are dropped, while letters, digits,
		// parentheses, dots, underscores and hyphens are kept.
		Assert.Equal("EditableRoot(v5.5)_Item-1", NameNormaliser.NormaliseName("Editable Root (v5.5): _Item-1/*"));
	}
}
