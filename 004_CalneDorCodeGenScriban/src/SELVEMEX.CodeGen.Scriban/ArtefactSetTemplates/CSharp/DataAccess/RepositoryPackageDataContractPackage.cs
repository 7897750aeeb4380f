/*
 * Describes the smallest data access set template. It has one batch, Sequence 1, which holds the
 * repository interface and DTO templates and needs both a parent and a data structure. The set
 * sits directly in the Data Access category rather than under a .NET version. The same two
 * template codes form batch 1 of the .NET 6 interface-and-DTO repository set.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess;

internal class RepositoryInterface_DTO : IArtefactSetTemplateDefinitionFactory
{
    public ArtefactSetTemplateDefinition GetDefinition()
    {
        ArtefactSetTemplateDefinition artefactSetTemplate = new ArtefactSetTemplateDefinition
        {
            ArtefactSetTemplateCode = "BI-SCRIB-CSHARP-DA-REPINT_AND_DTO",
            ArtefactSetTemplateName = "Repository Interface and DTO",
            ArtefactSetTemplateDescription =
                "The contract defining how to interact with data access for an object",
            ArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
            Sequence = 1
        };

        var batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-REPINT_AND_DTO_1",
            ArtefactSetTemplateBatchName = "Repository interface and DTO",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 1
        };
        artefactSetTemplate.Batches.Add(batchDef);

        // Both members set ArtefactNameOverrideTemplate to an empty string and EditDuringCreation
        // to true. The second member reuses memberDef only after the first has been added.
        ArtefactSetTemplateBatchMemberDefinition memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-REPINT_AND_DTO_1_1",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-REPOSITORY_INTERFACE",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-REPINT_AND_DTO_1_2",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-DTO",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        return artefactSetTemplate;
    }
}
