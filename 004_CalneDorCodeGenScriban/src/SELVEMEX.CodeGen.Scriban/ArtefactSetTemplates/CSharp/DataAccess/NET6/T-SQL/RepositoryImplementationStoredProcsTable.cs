/*
 * Describes an artefact set template that pairs a stored-procedure repository with the T-SQL
 * stored procedure and table templates for one data structure, leaving out the interface and DTO.
 * GetDefinition creates the set, then three batches with Sequence 1 to 3: repository, five stored
 * procedures, table. It reuses batchDef and memberDef for each new object. Each member goes to
 * whichever batch batchDef names at that moment, so the order of reassignment fixes the grouping.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess.NET6.T_SQL;

internal class RepositoryImplementation_StoredProcs_Table : IArtefactSetTemplateDefinitionFactory
{
    public ArtefactSetTemplateDefinition GetDefinition()
    {
        // Sequence 1 in the .NET 6 T-SQL category, against 2 for the set template that adds the
        // interface and DTO. The three batches here match that template's batches 2 to 4.
        ArtefactSetTemplateDefinition artefactSetTemplate = new ArtefactSetTemplateDefinition
        {
            ArtefactSetTemplateCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS",
            ArtefactSetTemplateName = "Repository Using Stored Procs, and Associated SQL Objects",
            ArtefactSetTemplateDescription =
                "The repository implementation for access to SQL database, and the database objects",
            ArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6-T_SQL",
            Sequence = 1
        };

        // RequiresParent and RequiresDataStructure are true on all three batches, as in the
        // interface-and-DTO variant.
        ArtefactSetTemplateBatchDefinition batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_1",
            ArtefactSetTemplateBatchName = "Repository implementation",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 1
        };
        artefactSetTemplate.Batches.Add(batchDef);

        // Uses the same repository template code as batch 2 of
        // RepositoryImplementation_SPs_Table_Interface_DTO, under a member code built from this
        // set's batch code.
        ArtefactSetTemplateBatchMemberDefinition memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_1_1",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-NET6-REPOSITORY_SP",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // batchDef now names batch 2, and every member added below until the next reassignment
        // lands here.
        batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_2",
            ArtefactSetTemplateBatchName = "SQL Stored Procedures",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 2
        };
        artefactSetTemplate.Batches.Add(batchDef);

        // Five members, coded _2_1 to _2_5, in the order fetch list, fetch, insert, update,
        // delete.
        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_2_1",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH_LIST",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_2_2",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_2_3",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-INSERT",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_2_4",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-UPDATE",
            ArtefactNameOverrideTemplate = "",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_2_5",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-DELETE",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // Batch 3 holds only the table creation member.
        batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_3",
            ArtefactSetTemplateBatchName = "SQL Table",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 3
        };
        artefactSetTemplate.Batches.Add(batchDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_AND_SQLOBJS_3_1",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-TABLE-CREATE",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // Returns the root, which carries the three batches in the order they were added.
        return artefactSetTemplate;
    }
}
