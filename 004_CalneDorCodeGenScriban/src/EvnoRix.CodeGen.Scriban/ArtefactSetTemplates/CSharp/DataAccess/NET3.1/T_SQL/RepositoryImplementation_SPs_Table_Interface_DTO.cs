/*
 * Registers the NET3_1 T-SQL data access set that pairs a stored-procedure repository
 * implementation with its interface, DTO, stored procedures and table script. GetDefinition builds
 * a new definition tree on each call, holding four batches numbered 1 to 4: interface and DTO,
 * repository implementation, five stored procedures, and table creation. Compared with
 * RepositoryImplementation_StoredProcs_Table in the same category, it adds the interface and DTO
 * batch in front and shifts every later batch number up by one. It names the same repository,
 * stored procedure and table templates.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess.NET3_1.T_SQL
{
    /// <summary>
    /// With no access modifier, the class is internal to its assembly, so outside code reaches it
    /// only through the interface it implements or by reflection.
    /// </summary>
    class RepositoryImplementation_SPs_Table_Interface_DTO : IArtefactSetTemplateDefinitionFactory
    {
        #region IArtefactSetTemplateDefinitionFactory Members

        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Sequence 2 here, against 1 for the stored-procs-and-table set in the same category.
            // Batches and each Members list are collection initializers that Add to collections
            // the definition types must already hold; a null collection would throw
            // NullReferenceException during construction.
            var definition = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO",
                ArtefactSetTemplateName = "Repository Using Stored Procs, all SQL Objects, Interface and DTO",
                ArtefactSetTemplateDescription = "The repository implementation for access to SQL database, the database objects, interface and DTO",
                ArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET3_1-T_SQL",
                Sequence = 2,
                Batches =
                {
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        // Batch codes end in _1 to _4 and match their Sequence values, and every
                        // member code appends its position within its batch.
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_1",
                        ArtefactSetTemplateBatchName = "Repository interface and DTO",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 1,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // These members leave ArtefactNameOverrideTemplate unassigned, so
                                // it keeps whatever the member type gives it by default. The
                                // interface and DTO template codes carry no framework version
                                // segment, unlike this set's own codes.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_1_1",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-REPOSITORY_INTERFACE",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_1_2",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-DTO",
                                EditDuringCreation = true
                            }
                        }
                    },
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_2",
                        ArtefactSetTemplateBatchName = "Repository implementation",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 2,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // The same REPOSITORY_SP template is the sole member of batch 1 in
                                // the stored-procs-and-table set, while here it is batch 2.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_2_1",
                                ArtefactTemplateCode = "BI-SCRIB-CSHARP-REPOSITORY_SP",
                                EditDuringCreation = true
                            }
                        }
                    },
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_3",
                        ArtefactSetTemplateBatchName = "SQL Stored Procedures",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 3,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // To read a member code, take _3_4 as batch 3, member 4, which
                                // names the SP-UPDATE template; the five stored procedure members
                                // run fetch list, fetch, insert, update and delete.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_3_1",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH_LIST",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_3_2",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-FETCH",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_3_3",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-INSERT",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_3_4",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-UPDATE",
                                EditDuringCreation = true
                            },
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_3_5",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-SP-DELETE",
                                EditDuringCreation = true
                            }
                        }
                    },
                    new ArtefactSetTemplateBatchDefinition()
                    {
                        ArtefactSetTemplateBatchCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_4",
                        ArtefactSetTemplateBatchName = "SQL Table",
                        ArtefactSetTemplateBatchDescription = "",
                        RequiresParent = true,
                        RequiresDataStructure = true,
                        Sequence = 4,
                        Members =
                        {
                            new ArtefactSetTemplateBatchMemberDefinition()
                            {
                                // The table creation template sits alone in the last batch, which
                                // is number 4 here and number 3 in the stored-procs-and-table set.
                                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-CSHARP-DA-NET3_1-REPIMP_SQLOBJS_INT_DTO_4_1",
                                ArtefactTemplateCode = "BI-SCRIB-TSQL-TABLE-CREATE",
                                EditDuringCreation = true
                            }
                        }
                    }
                }
            };

            return definition;
        }

        #endregion
    }
}
