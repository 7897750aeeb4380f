/*
 * Defines the fake claims principal subsystem template for the NET6 CSLA category, which needs no
 * data structure. GetDefinition returns a new constant definition with one Namespace parameter,
 * written in UTF8BOM and disabled by default.
 */
using System.Collections.Generic;
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.CSLA
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class FakeClaimsPrincipalSubsystem
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-CSLA-FAKE_CLAIMS_PRINCIPAL_SUBSYSTEM";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// Sequence 100001 is far above the 101 and 102 of the edit and list components, so it
			// comes last by number among the three.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Fake Claims Principal Subsystem",
				ArtefactTemplateDescription = "A Subsystem for Faking Authentication to Enable Testing of Authorisation Rules in Blazor",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.CSLA.FakeClaimsPrincipalSubsystem.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "FakeClaimsPrincipalSubsystem.cs",
				ArtefactSummaryTemplate = "A subsystem for faking authentication to enable testing of authorisation rules in Blazor",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-CSLA",
				Sequence = 100001,
				DefaultIsEnabled = false,
				Properties = new List<ArtefactTemplatePropertyDefinition>
				{
					new ArtefactTemplatePropertyDefinition
					{
						// The namespace defaults to the ancestor's Namespace property and is
						// edited in a text box, like the other single Namespace parameters here.
						ParameterName = "Namespace",
						ParameterDescription = "The namespace of the class",
						DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
						EditorTypeCode = "TEXTBOX"
					}
				}
			};
		}
	}
}
