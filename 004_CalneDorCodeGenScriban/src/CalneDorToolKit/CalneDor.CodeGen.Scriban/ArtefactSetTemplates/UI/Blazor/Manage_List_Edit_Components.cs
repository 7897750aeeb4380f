/*
 * Builds the Blazor set template that has one batch of manage, list and edit components and no
 * ViewModel. The definition is created with its code and texts, then filed under the Blazor
 * category with Sequence 1. A single three-member batch is appended to it. The template codes it
 * references are the same three used in the first batch of each CSLA set.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.UI.Blazor
{
    internal class Manage_List_Edit_Components
        : IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Category resolves to Blazor.Category in this namespace, which is "ITEMS-UI-BLAZOR".
            var result = new ArtefactSetTemplateDefinition
            {
                ArtefactSetTemplateCode = "BI-SCRIB-UI-BLAZOR-MANAGE_LIST_EDIT",
                ArtefactSetTemplateName = "Manage, List and Edit Components",
                ArtefactSetTemplateDescription = "The manage, list and edit components for managing a set of objects",
                ArtefactSetTemplateCategoryCode = Category.CategoryCode,
                Sequence = 1
            };
            {
                // The batch and member codes use the stem
                // "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT" rather than this set's own code.
                // Matching on them therefore needs that literal text.
                var batch = new ArtefactSetTemplateBatchDefinition
                {
                    ArtefactSetTemplateBatchCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_1",
                    ArtefactSetTemplateBatchName = "Blazor Components",
                    ArtefactSetTemplateBatchDescription = "The manage, list and edit components",
                    RequiresParent = true,
                    RequiresDataStructure = true,
                    Sequence = 1
                };
                // Batches and Members are filled with Add and never assigned, so the definition
                // types must provide both collections.
                result.Batches.Add(batch);
                // The member code is the batch code plus a position. "..._1_1" is batch 1, member
                // 1, and it does not collide with the v5_5 set's "..._VIEWMODEL_1_1".
                batch.Members.Add(new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_1_1",
                    ArtefactTemplateCode = "BI-SCRIB-BLAZOR-MANAGER_COMPONENT",
                    ArtefactNameOverrideTemplate = "",
                    EditDuringCreation = true

                });
                // This list component template code matches the one referenced by the CSLA sets.
                batch.Members.Add(new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_1_2",
                    ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-LIST_COMPONENT",
                    ArtefactNameOverrideTemplate = "",
                    EditDuringCreation = true

                });
                // This edit component is the third and last member. EditDuringCreation is true, as
                // for the other two.
                batch.Members.Add(new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-UI-BLAZOR-CSLA-v5_5-MANAGE_LIST_EDIT_1_3",
                    ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-EDIT_COMPONENT",
                    ArtefactNameOverrideTemplate = "",
                    EditDuringCreation = true

                });
            }
            return result;
        }
    }
}
