/*
 * Describes a set template for a data access class library project. It has one batch whose single
 * member is the project template, with five further members nested inside that member's own
 * Members collection. The nesting comes from adding childDef to memberDef.Members rather than
 * batchDef.Members, so memberDef must keep pointing at the project member while the children are
 * added. The batch needs a parent but no data structure.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.CSharp.CSLA.v5_5;

internal class DataAccessLibrary : IArtefactSetTemplateDefinitionFactory
{
    public ArtefactSetTemplateDefinition GetDefinition()
    {
        ArtefactSetTemplateDefinition artefactSetTemplate = new ArtefactSetTemplateDefinition
        {
            ArtefactSetTemplateCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS",
            ArtefactSetTemplateName = "CSLA Data Access Library",
            ArtefactSetTemplateDescription =
                "A data access library for repositories, including all of its default classes",
            ArtefactSetTemplateCategoryCode = "PROJECTS-CSHARP-CSLA-v5_5",
            Sequence = 2
        };

        // RequiresDataStructure is false here, unlike the repository set templates, which set it
        // true on every batch.
        ArtefactSetTemplateBatchDefinition batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS_1",
            ArtefactSetTemplateBatchName = "Data access class library",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = false,
            Sequence = 1
        };
        artefactSetTemplate.Batches.Add(batchDef);

        // The only batch member. It has EditDuringCreation set to true, while all five children
        // below set it to false.
        ArtefactSetTemplateBatchMemberDefinition memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS_1_1",
            ArtefactTemplateCode = "BI-SCRIB-PROJ-CSLA-DATA_ACCESS_LIB_NETSTD2",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        ArtefactSetTemplateBatchMemberDefinition childDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS_1_1_1",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-EMPTY_DI_REGISTRATIONS",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = false
        };
        memberDef.Members.Add(childDef);

        // Three children share the exception template code and differ only in member code and
        // ArtefactNameOverrideTemplate. The override string carries each one's name:
        // ConcurrencyException, IncorrectRowCountException, UnknownReturnValueException.
        childDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS_1_1_2",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION",
            ArtefactNameOverrideTemplate = "ConcurrencyException",
            EditDuringCreation = false
        };
        memberDef.Members.Add(childDef);

        childDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS_1_1_3",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION",
            ArtefactNameOverrideTemplate = "IncorrectRowCountException",
            EditDuringCreation = false
        };
        memberDef.Members.Add(childDef);

        childDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS_1_1_4",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION",
            ArtefactNameOverrideTemplate = "UnknownReturnValueException",
            EditDuringCreation = false
        };
        memberDef.Members.Add(childDef);

        // Last child, _1_1_5. Child codes append a third position to the parent member code _1_1.
        childDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-CSLA-v5_5-DATA_ACCESS_1_1_5",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-TRANS_SCOPE_FACTORY",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = false
        };
        memberDef.Members.Add(childDef);

        // Returns the root. The children are reached through the batch's single member, not
        // through the batch.
        return artefactSetTemplate;
    }
}
