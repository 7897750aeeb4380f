/*
 * Describes an artefact set template for one data structure: a repository interface and DTO, a
 * stored-procedure repository, five T-SQL stored procedures and a table script. GetDefinition
 * assembles a tree. The set holds four batches with Sequence 1 to 4, and each batch holds member
 * entries that point at artefact templates by code. One pair of variables, batchDef and memberDef,
 * is reassigned for each new batch and member. Every Add must therefore run after its object is
 * built and before the variable is reused.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess.NET6.T_SQL;

/// <summary>
/// Holds no fields, so every GetDefinition call builds a new, independent definition tree.
/// </summary>
internal class RepositoryImplementation_SPs_Table_Interface_DTO : IArtefactSetTemplateDefinitionFactory
{
    public ArtefactSetTemplateDefinition GetDefinition()
    {
        // The category code equals the .NET 6 T-SQL category's CategoryCode. Sequence 2 sets this
        // beside RepositoryImplementation_StoredProcs_Table, which shares that category with
        // Sequence 1.
        ArtefactSetTemplateDefinition artefactSetTemplate = new ArtefactSetTemplateDefinition
        {
            ArtefactSetTemplateCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO",
            ArtefactSetTemplateName = "Repository Using Stored Procs, all SQL Objects, Interface and DTO",
            ArtefactSetTemplateDescription =
                "The repository implementation for access to SQL database, the database objects, interface and DTO",
            ArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6-T_SQL",
            Sequence = 2
        };

        // Batch 1 of 4. Every batch in this set sets RequiresParent and RequiresDataStructure to
        // true, and the batch codes append _1 to _4 to the set code.
        var batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_1",
            ArtefactSetTemplateBatchName = "Repository interface and DTO",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 1
        };
        artefactSetTemplate.Batches.Add(batchDef);

        // Member codes extend their batch code with a position, so this is member 1 of batch 1
        // (_1_1) and the next is _1_2.
        var memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_1_1",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-REPOSITORY_INTERFACE",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // Reusing memberDef is harmless only because the previous member was already added on the
        // line above. Any later reassignment must likewise follow its Add.
        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_1_2",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-DTO",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // From here batchDef names batch 2, so any member meant for batch 1 must be added before
        // this reassignment.
        batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_2",
            ArtefactSetTemplateBatchName = "Repository implementation",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 2
        };
        artefactSetTemplate.Batches.Add(batchDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_2_1",
            ArtefactTemplateCode = "BI-SCRIB-CSHARP-NET6-REPOSITORY_SP",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // Batch 3 lists five stored procedure templates in this order: fetch list, fetch, insert,
        // update, delete.
        batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_3",
            ArtefactSetTemplateBatchName = "SQL Stored Procedures",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 3
        };
        artefactSetTemplate.Batches.Add(batchDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_3_1",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH_LIST",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_3_2",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_3_3",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-INSERT",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_3_4",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-UPDATE",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_3_5",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-DELETE",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // Batch 4 has the single table creation member.
        batchDef = new ArtefactSetTemplateBatchDefinition
        {
            ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_4",
            ArtefactSetTemplateBatchName = "SQL Table",
            ArtefactSetTemplateBatchDescription = "",
            RequiresParent = true,
            RequiresDataStructure = true,
            Sequence = 4
        };
        artefactSetTemplate.Batches.Add(batchDef);

        memberDef = new ArtefactSetTemplateBatchMemberDefinition
        {
            ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET6-REPIMP_SQLOBJS_INT_DTO_4_1",
            ArtefactTemplateCode = "BI-SCRIB-TSQL-TABLE-CREATE",
            EditDuringCreation = true
        };
        batchDef.Members.Add(memberDef);

        // Returns the root, through whose Batches collection the batches and their members are
        // reached.
        return artefactSetTemplate;
    }
}
