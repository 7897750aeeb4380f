/*
 * Registers the CSLA v6.0 set that groups the editable root, read-only root list and read-only
 * child templates, filed under the v6.0 category. GetDefinition builds a new tree on each call:
 * one batch with three members, each referring to an artefact template by its code. Its read-only
 * root list and read-only child template codes are the same two that the
 * ReadonlyRootList_ReadonlyChild set names, so that set's templates are a subset of this one's.
 */
using System.Collections.Generic;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;


namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.CSLA.v6_0

{
    class EditableRoot_ReadonlyRootList_ReadonlyChild : IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Sequence 1 is the lowest among the four v6.0 sets in this document; the others take
            // 2, 3 and 4.
            var definition = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ER_RORL_ROC",
                ArtefactSetTemplateName = "CSLA Editable Root, Readonly Root List and Readonly Child",
                ArtefactSetTemplateDescription = "A trio of commonly used objects",
                ArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 1,
                Batches =
                {
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        // The batch code is the set code plus _1, and each member code adds a
                        // further _1 to _3 in listing order.
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ER_RORL_ROC_1",
                        ArtefactSetTemplateBatchName = "CSLA Editable Root, Readonly Root List and Readonly Child objects",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 1,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // Member _1_1 names the editable root template, the only template
                                // in this batch that no other v6.0 set in this document uses.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ER_RORL_ROC_1_1",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-EDITABLE_ROOT",
                                ArtefactNameOverrideTemplate = "",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ER_RORL_ROC_1_2",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-RO_ROOT_LIST",
                                ArtefactNameOverrideTemplate = "",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ER_RORL_ROC_1_3",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-RO_CHILD",
                                ArtefactNameOverrideTemplate = "",
                                EditDuringCreation = true
                            }
                        }
                    }
                }
            };

            return definition;
        }
    }
}
