/*
 * Builds the set definition for a SQL Server database project: one batch, one project member, a
 * dbo folder under the project, and Stored Procedures and Tables folders under dbo. All three
 * folders reuse the BI-SCRIB-FOLDER-EMPTY template and are told apart by
 * ArtefactNameOverrideTemplate and member code. GetDefinition attaches each node to its parent as
 * it is created and returns the root.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.T_SQL
{
    [DefinesArtefactSetTemplate]
    internal class DatabaseProject:IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // The category is the literal "PROJECTS-T_SQL" rather than a Category constant, so a
            // renamed category code would not be caught by the compiler.
            ArtefactSetTemplateDefinition def = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-PROJ-DATABASE"
                ,ArtefactSetTemplateName = "SQL Server Database Project"
                ,ArtefactSetTemplateDescription = $"A database project for T-SQL objects"
                ,ArtefactSetTemplateCategoryCode = "PROJECTS-T_SQL"
                ,Sequence = 1
            };

            // One batch only, requiring a parent and no data structure.
            ArtefactSetTemplateBatchDefinition base1 = new ArtefactSetTemplateBatchDefinition()
            {
                ArtefactSetTemplateBatchCode = "BI-SCRIB-PROJ-DATABASE_1"
                ,ArtefactSetTemplateBatchName = "Database Project"
                ,ArtefactSetTemplateBatchDescription = $""
                ,RequiresParent = true
                ,RequiresDataStructure = false
                ,Sequence = 1
            };
            def.Batches.Add(base1);

            #region Members of BI-SCRIB-PROJ-DATABASE_1


            #region M1 Project
            // The project is the sole member of base1 and the only one with EditDuringCreation
            // true.
            ArtefactSetTemplateBatchMemberDefinition m1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATABASE_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-PROJ-T_SQL-DATABASE_PROJECT"
                ,ArtefactNameOverrideTemplate = ""
                ,EditDuringCreation = true
            };
            base1.Members.Add(m1);

            #region M2 Folder dbo
            // dbo is added to m1, making it the project's first child with code ..._1_1_1.
            ArtefactSetTemplateBatchMemberDefinition m2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATABASE_1_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "dbo"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m2);

            #region M3 Folder Stored Procedures
            // Stored Procedures and Tables are both added to m2, so they nest under dbo and carry
            // codes one suffix longer than dbo's.
            ArtefactSetTemplateBatchMemberDefinition m3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATABASE_1_1_1_2"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "Stored Procedures"
                ,EditDuringCreation = false
            };
            m2.Members.Add(m3);
            #endregion
            #region M3 Folder Tables
            ArtefactSetTemplateBatchMemberDefinition m4 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATABASE_1_1_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "Tables"
                ,EditDuringCreation = false
            };
            m2.Members.Add(m4);
            #endregion
            #endregion

            #endregion

            #endregion

            // The #region directives only group source lines; the nesting of the returned tree
            // comes solely from which Members collection each member was added to.
            return def;
        }
    }
}
