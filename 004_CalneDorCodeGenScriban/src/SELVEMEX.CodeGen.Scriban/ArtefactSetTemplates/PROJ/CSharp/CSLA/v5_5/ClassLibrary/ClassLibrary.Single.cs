/*
 * Describes the CSLA class library set template. It has one batch, Sequence 1, that needs a parent
 * but no data structure, and whose one member is the class library project template. That member
 * holds a single nested child, the empty DI registrations template, added to memberDef.Members.
 * The layout matches DataAccessLibrary in this namespace, which has Sequence 2 and five children.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.CSharp.CSLA.v5_5;

internal class ClassLibrary : IArtefactSetTemplateDefinitionFactory
{
    public ArtefactSetTemplateDefinition GetDefinition()
    {
        ArtefactSetTemplateDefinition artefactSetTemplate = new ArtefactSetTemplateDefinition
        {
            ArtefactSetTemplateCode = "BI-SCRIB-PROJ-CSLA-v5_5_LIB",
            ArtefactSetTemplateName = "CSLA Class Library",
            ArtefactSetTemplateDescription =
                "A CSLA class library, including all of its default classes",
            ArtefactSetTemplateCategoryCode = "PROJECTS-CSHARP-CSLA-v5_5",
            Sequence = 1
        };

        ArtefactSetTemplateBatchDefinition batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-PROJ-CSLA-v5_5_LIB_1",
            ArtefactSetTemplateBatchName = "CSLA class library",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = false,
            Sequence = 1
        };
        artefactSetTemplate.Batches.Add(batchDef);

        ArtefactSetTemplateBatchMemberDefinition memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5_LIB_1_1",
            ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v5_5-CLASS_LIBRARY_NETSTD2",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // This child shares its template code with the first child of DataAccessLibrary. Unlike
        // its parent member, it is not editable during creation.
        ArtefactSetTemplateBatchMemberDefinition childDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5_LIB_1_1_1",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-EMPTY_DI_REGISTRATIONS",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = false
        };
        memberDef.Members.Add(childDef);

        return artefactSetTemplate;
    }
}
