/*
 * Defines the Blazor edit component template for the NET6 CSLA category, the first definition here
 * that requires a data structure. GetDefinition builds a new constant definition whose name,
 * summary and view-model default all embed the data structure's name. It also lists two BUILTIN
 * helpers, one for CSLA field names and one for CSLA snippets.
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
	internal class EditComponent
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-CSLA-EDIT_COMPONENT";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// For a data structure named Customer, the artefact name becomes EditCustomer.razor
			// and the output becomes OutputFolder\EditCustomer.razor. DefaultIsEnabled is not set
			// here, unlike FakeClaimsPrincipalSubsystem in the same category.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Blazor Edit Component",
				ArtefactTemplateDescription = "A Blazor Edit Component for Editing a CSLA Object",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.CSLA.EditComponent.txt",
				RequiresDataStructure = true,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "Edit{{dataStructureName}}.razor",
				ArtefactSummaryTemplate = "A Blazor component for editing a CSLA class of the editable root stereotype, used for editing a {{dataStructureName}} object",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-CSLA",
				Sequence = 101,
				Properties = new List<ArtefactTemplatePropertyDefinition>
				{
					new ArtefactTemplatePropertyDefinition
					{
						// For Customer, the default ViewModelTypeName is ManageCustomersViewModel,
						// which is also ListComponent's default, so both components name the same
						// view-model type unless one is edited.
						ParameterName = "ViewModelTypeName",
						ParameterFriendlyName = "ViewModel Type Name",
						ParameterDescription = "The type name of the ViewModel class used",
						EditorTypeCode = "TEXTBOX",
						DefaultValueTemplate = "Manage{{dataStructureName}}sViewModel"
					}
				},
				Helpers = new List<ArtefactTemplateHelperDefinition>
				{
					new ArtefactTemplateHelperDefinition
					{
						// Each helper is named by the source code BUILTIN plus a helper type code.
						// ListComponent lists the same two, in the same order.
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
