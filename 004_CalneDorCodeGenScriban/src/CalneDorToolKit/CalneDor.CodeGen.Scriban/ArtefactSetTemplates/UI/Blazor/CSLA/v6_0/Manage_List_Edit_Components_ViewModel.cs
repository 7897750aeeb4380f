/*
 * Builds the v6_0 set template for the manage, list and edit Blazor components plus a ViewModel. A
 * definition is created with its code, texts, category and Sequence 2. Then a three-member
 * components batch and a one-member ViewModel batch are appended, in that order. Apart from the
 * version segment in its codes, it matches the v5_5 set except for the ViewModel template it
 * references. Each call returns a newly built graph.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.UI.Blazor.CSLA.v6_0
{
    internal class Manage_List_Edit_Components_ViewModel
        : IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Category resolves to v6_0.Category here. Sequence 2 sits below the tests set's 3 in
            // the same category.
            var result = new ArtefactSetTemplateDefinition
            {
                ArtefactSetTemplateCode = "BI-SCRIB-UI-BLAZOR-CSLA-v6_0-MANAGE_LIST_EDIT_VIEWMODEL",
                ArtefactSetTemplateName = "Manage, List and Edit Components and ViewModel",
                ArtefactSetTemplateDescription = "The manage, list and edit components for managing a set of CSLA objects, plus a ViewModel",
                ArtefactSetTemplateCategoryCode = Category.CategoryCode,
                Sequence = 2
            };
            {
                // The brace block scopes the batch variable, so a second batch can reuse the name
                // in the next block.
                var batch = new ArtefactSetTemplateBatchDefinition
                {
                    ArtefactSetTemplateBatchCode = "BI-SCRIB-UI-BLAZOR-CSLA-v6_0-MANAGE_LIST_EDIT_VIEWMODEL_1",
                    ArtefactSetTemplateBatchName = "Blazor Components",
                    ArtefactSetTemplateBatchDescription = "The manage, list and edit components",
                    RequiresParent = true,
                    RequiresDataStructure = true,
                    Sequence = 1
                };
                // The code calls Batches.Add and Members.Add without creating either collection,
                // so both must already exist on the definition objects.
                result.Batches.Add(batch);
                // Member codes are the batch code plus a position. "..._1_1" through "..._1_3" are
                // the three members of batch 1.
                batch.Members.Add(new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v6_0-MANAGE_LIST_EDIT_VIEWMODEL_1_1",
                    ArtefactTemplateCode = "BI-SCRIB-BLAZOR-MANAGER_COMPONENT",
                    ArtefactNameOverrideTemplate = "",
                    EditDuringCreation = true

                });
                // The list and edit template codes are shared unchanged with the v5_5 set,
                // including their "NET3_1" segment.
                batch.Members.Add(new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v6_0-MANAGE_LIST_EDIT_VIEWMODEL_1_2",
                    ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-LIST_COMPONENT",
                    ArtefactNameOverrideTemplate = "",
                    EditDuringCreation = true

                });
                // This is the third and final member of batch 1, and it closes the components
                // group.
                batch.Members.Add(new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v6_0-MANAGE_LIST_EDIT_VIEWMODEL_1_3",
                    ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-EDIT_COMPONENT",
                    ArtefactNameOverrideTemplate = "",
                    EditDuringCreation = true
                });
            }
            {
                // The second batch has RequiresParent and RequiresDataStructure set to true, like
                // the first, and it has Sequence 2.
                var batch = new ArtefactSetTemplateBatchDefinition
                {
                    ArtefactSetTemplateBatchCode = "BI-SCRIB-UI-BLAZOR-CSLA-v6_0-MANAGE_LIST_EDIT_VIEWMODEL_2",
                    ArtefactSetTemplateBatchName = "ViewModel",
                    ArtefactSetTemplateBatchDescription = "The ViewModel for UI control",
                    RequiresParent = true,
                    RequiresDataStructure = true,
                    Sequence = 2
                };
                result.Batches.Add(batch);
                // This points at the v6_0 ViewModel template. It is the only member template code
                // that differs from the v5_5 set.
                batch.Members.Add(new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v6_0-MANAGE_LIST_EDIT_VIEWMODEL_2_1",
                    ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-CSLA-v6_0-BLAZOR-VIEW_MODEL",
                    ArtefactNameOverrideTemplate = "",
                    EditDuringCreation = true
                });
            }
            return result;
        }
    }
}
