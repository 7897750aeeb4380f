/*
 * Registers the NET3_1 T-SQL data access set that groups a stored-procedure repository
 * implementation with stored procedure and table creation templates. GetDefinition returns a newly
 * built tree of three batches: the repository implementation, five stored procedures, then the
 * table creation script. Every batch requires a parent and a data structure, and every member is
 * flagged for editing during creation. The SPs_Table_Interface_DTO set in the same category holds
 * these same three batches behind an extra interface and DTO batch.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess.NET3_1.T_SQL
{
    /// <summary>
    /// Implements IArtefactSetTemplateDefinitionFactory, the same contract the CSLA set classes
    /// implement, while the category nodes implement the separate category definition factory
    /// interface.
    /// </summary>
    class RepositoryImplementation_StoredProcs_Table : IArtefactSetTemplateDefinitionFactory
    {
        #region IArtefactSetTemplateDefinitionFactory Members

        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Sequence 1 here, against 2 for the interface-and-DTO set in the same NET3_1 T-SQL
            // category. Batches and Members are collection initializers that Add to collections
            // the definition types must already hold, and a null collection would throw
            // NullReferenceException here.
            var definition = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS",
                ArtefactSetTemplateName = "Repository Using Stored Procs, and Associated SQL Objects",
                ArtefactSetTemplateDescription = "The repository implementation for access to SQL database, and the database objects",
                ArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET3_1-T_SQL",
                Sequence = 1,
                Batches =
                {
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        // Batch codes _1 to _3 match the Sequence values below, so the member code
                        // _2_4 reads as batch 2, member 4, the SP-UPDATE template.
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_1",
                        ArtefactSetTemplateBatchName = "Repository implementation",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 1,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // Batch 1 names only REPOSITORY_SP, a template code without a
                                // framework version segment, so the other NET3_1 set shares the
                                // same template.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_1_1",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-REPOSITORY_SP",
                                EditDuringCreation = true
                            }
                        }
                    },
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_2",
                        ArtefactSetTemplateBatchName = "SQL Stored Procedures",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 2,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // The five stored procedure members are listed as fetch list,
                                // fetch, insert, update and delete, with member suffixes _2_1 to
                                // _2_5 in that order.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_2_1",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH_LIST",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_2_2",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_2_3",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-INSERT",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_2_4",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-UPDATE",
                                ArtefactNameOverrideTemplate = "",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_2_5",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-DELETE",
                                EditDuringCreation = true
                            }
                        }
                    },
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_3",
                        ArtefactSetTemplateBatchName = "SQL Table",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 3,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // The table creation template sits alone in batch 3, the last
                                // Sequence value in this set.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_AND_SQLOBJS_3_1",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-TABLE-CREATE",
                                EditDuringCreation = true
                            }
                        }
                    }
                }
            };

            // Each call hands back its own newly built tree, so a caller that edits it leaves
            // later calls unaffected.
            return definition;
        }

        #endregion
    }
}
