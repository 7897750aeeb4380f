/*
 * Defines the Blazor list component template for the NET6 CSLA category, which requires a data
 * structure. GetDefinition builds a new constant definition with three type-name parameters
 * derived from the data structure's name, plus the same two BUILTIN CSLA helpers as EditComponent.
 * The output goes to the ancestor's OutputFolder in UTF8BOM.
 */
using System;
using System.Collections.Generic;
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.CSLA
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class ListComponent
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-CSLA-LIST_COMPONENT";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The artefact name List{{dataStructureName}}s.razor turns Customer into
			// ListCustomers.razor, and the summary embeds the same name. Sequence 102 follows
			// EditComponent's 101.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Blazor List Component",
				ArtefactTemplateDescription = "A Blazor Component for Displaying a CSLA ReadonlyRootList",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.CSLA.ListComponent.txt",
				RequiresDataStructure = true,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "List{{dataStructureName}}s.razor",
				ArtefactSummaryTemplate = "A Blazor component, used for displaying multiple {{dataStructureName}} records",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-CSLA",
				Sequence = 102,
				Properties = new List<ArtefactTemplatePropertyDefinition>
				{
					new ArtefactTemplatePropertyDefinition
					{
						// For Customer, the defaults are ManageCustomersViewModel, Customer for
						// EditableTypeName and CustomerInfo for ReadOnlyChildTypeName.
						// ViewModelTypeName matches EditComponent's default, so the two components
						// share one view-model name unless one is edited.
						ParameterName = "ViewModelTypeName",
						ParameterFriendlyName = "ViewModel Type Name",
						ParameterDescription = "The type name of the ViewModel class used",
						EditorTypeCode = "TEXTBOX",
						DefaultValueTemplate = "Manage{{dataStructureName}}sViewModel"
					},
					new ArtefactTemplatePropertyDefinition
					{
						ParameterName = "EditableTypeName",
						ParameterFriendlyName = "Editable Type Name",
						ParameterDescription = "The type name of the class used for editing",
						EditorTypeCode = "TEXTBOX",
						DefaultValueTemplate = "{{dataStructureName}}"
					},
					new ArtefactTemplatePropertyDefinition
					{
						ParameterName = "ReadOnlyChildTypeName",
						ParameterFriendlyName = "ReadOnly Child Type Name",
						ParameterDescription = "The type name of the readonly child class exposed by the list",
						DefaultValueTemplate = "{{dataStructureName}}Info",
						EditorTypeCode = "TEXTBOX"
					}
				},
				Helpers = new List<ArtefactTemplateHelperDefinition>
				{
					new ArtefactTemplateHelperDefinition
					{
						// The helper entries are identified by the BUILTIN source plus a type code
						// and match EditComponent's list exactly. Changing one list without the
						// other would give the two components different helpers.
						CodeGenTemplateSourceCode = "BUILTIN",
						ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-CSLAFieldNameConverter"
					},
					new ArtefactTemplateHelperDefinition
					{
						CodeGenTemplateSourceCode = "BUILTIN",
						ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-v6_0-CSLASnippetGenerator"
					}
				}
			};
		}
	}
}
