/*
 * Builds an artefact set template definition that groups five artefact templates into three
 * batches: the Blazor manage, list and edit components, then a ViewModel, then the ViewModel's
 * tests. Each batch is added to the result's Batches before its own Members collection is filled.
 * Batch sequences run from 1 to 3. Every batch is flagged as requiring a parent and a data
 * structure, and every member is flagged for editing during creation.
 */
using System.Collections.Generic;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core;
using CalneDor.CodeGen;
using CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.UI.Blazor.CSLA.v5_5
{
	/// <summary>
	/// Holds no state, so each call to GetDefinition builds and returns a new definition.
	/// </summary>
	internal class Manage_List_Edit_Components_ViewModel_Tests : IArtefactSetTemplateDefinitionFactory
	{
		public ArtefactSetTemplateDefinition GetDefinition()
		{
			var res = new ArtefactSetTemplateDefinition()
			{
				ArtefactSetTemplateCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS",
				ArtefactSetTemplateName = "Manage, List and Edit Components, ViewModel and MSTest Tests",
				ArtefactSetTemplateDescription = "The manage, list and edit components for managing a set of CSLA objects, plus a ViewModel and its tests",
				ArtefactSetTemplateCategoryCode = "ITEMS_UI_BLAZOR_CSLA-v5_5",
				Sequence = 3
			};

			// Define the batches
			{
				// Each batch sits in its own brace block so the local names batch and member can
				// be reused by the next block.
				var batch = new ArtefactSetTemplateBatchDefinition()
				{
					ArtefactSetTemplateBatchCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_1",
					ArtefactSetTemplateBatchName = "Blazor Components",
					ArtefactSetTemplateBatchDescription = "The manage, list and edit components",
					RequiresParent = true,
					RequiresDataStructure = true,
					Sequence = 1
				};
				res.Batches.Add(batch);
				{
					// Member codes extend their batch code with a member index, so batch code
					// ending _1 gives members ending _1_1, _1_2 and _1_3.
					var member = new ArtefactSetTemplateBatchMemberDefinition()
					{
						ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_1_1",
						ArtefactTemplateCode = "BI-SCRIB-BLAZOR-MANAGER_COMPONENT",
						ArtefactNameOverrideTemplate = "",
						EditDuringCreation = true,
					};
					batch.Members.Add(member);
				}
				{
					var member = new ArtefactSetTemplateBatchMemberDefinition()
					{
						ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_1_2",
						ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-LIST_COMPONENT",
						ArtefactNameOverrideTemplate = "",
						EditDuringCreation = true,
					};
					batch.Members.Add(member);
				}
				{
					var member = new ArtefactSetTemplateBatchMemberDefinition()
					{
						ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_1_3",
						ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-EDIT_COMPONENT",
						ArtefactNameOverrideTemplate = "",
						EditDuringCreation = true,
					};
					batch.Members.Add(member);
				}
			}
			{
				// The second batch holds only the ViewModel template, with sequence 2 following
				// the component batch.
				var batch = new ArtefactSetTemplateBatchDefinition()
				{
					ArtefactSetTemplateBatchCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_2",
					ArtefactSetTemplateBatchName = "ViewModel",
					ArtefactSetTemplateBatchDescription = "The ViewModel for UI control",
					RequiresParent = true,
					RequiresDataStructure = true,
					Sequence = 2
				};
				res.Batches.Add(batch);
				{
					var member = new ArtefactSetTemplateBatchMemberDefinition()
					{
						ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_2_1",
						ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-CSLA-v5_5-BLAZOR-VIEW_MODEL",
						ArtefactNameOverrideTemplate = "",
						EditDuringCreation = true,
					};
					batch.Members.Add(member);
				}
			}
			{
				// The third batch holds only the ViewModel tests template, and sequence 3 makes it
				// the last of the three.
				var batch = new ArtefactSetTemplateBatchDefinition()
				{
					ArtefactSetTemplateBatchCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_3",
					ArtefactSetTemplateBatchName = "ViewModel Tests",
					ArtefactSetTemplateBatchDescription = "The tests for the behaviour of the ViewModel",
					RequiresParent = true,
					RequiresDataStructure = true,
					Sequence = 3
				};
				res.Batches.Add(batch);
				{
					var member = new ArtefactSetTemplateBatchMemberDefinition()
					{
						ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_VIEWMODEL_TESTS_3_1",
						ArtefactTemplateCode = "BI-SCRIB-TESTS-UIORCHESTRATION-VIEWMODEL_TESTS",
						ArtefactNameOverrideTemplate = "",
						EditDuringCreation = true,
					};
					batch.Members.Add(member);
				}
			}
			// At this point the definition holds three batches with three, one and one members.
			return res;
		}
	}
}
