/*
 * Registers the CSLA v6.0 editable child list and editable child pair as one artefact set template
 * under the v6.0 category code. GetDefinition returns a freshly built tree with a single batch
 * holding two members, each pointing at an artefact template by its code. The structure matches
 * the same-named class in the v5_5 namespace, with v6_0 in place of v5_5 in every code.
 */
using System.Collections.Generic;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;


namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.CSLA.v6_0

{
    class EditableChildList_EditableChild : IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Sequence 2 sits between the editable root trio's 1 and the read-only list sets' 3
            // and 4 within the v6.0 category.
            var definition = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ECL_EC",
                ArtefactSetTemplateName = "CSLA Editable Child List and Editable Child",
                ArtefactSetTemplateDescription = "A duo of commonly used editable CSLA objects",
                ArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 2,
                Batches =
                {
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        // Both RequiresParent and RequiresDataStructure are set to true, as on
                        // every batch in this document.
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ECL_EC_1",
                        ArtefactSetTemplateBatchName = "CSLA Editable Child List and Editable Child objects",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 1,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // The batch lists the list template before its child template, and
                                // the member codes _1_1 and _1_2 follow that order.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ECL_EC_1_1",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-EDITABLE_CHILD_LIST",
                                ArtefactNameOverrideTemplate = "",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-CSLA-v6_0-ECL_EC_1_2",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-EDITABLE_CHILD",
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
