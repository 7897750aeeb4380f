/*
 * Builds the set definition for a CSLA v6.0 data access library as one batch whose single top
 * member is the project. Five members hang under that project: an empty DI registrations file,
 * three exception classes and a transaction scope factory. GetDefinition assembles the tree
 * top-down, attaching each node to its parent's Members right after creating it, and returns the
 * root.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.CSharp.CSLA.v6_0
{
    [DefinesArtefactSetTemplate]
    internal class DataAccessLibrary:IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Sequence 2 here stands against ClassLibrary's 1 in the same category, which
            // Category.CategoryCode resolves to "PROJECTS-CSHARP-CSLA-v6_0" in this namespace.
            ArtefactSetTemplateDefinition def = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS"
                 ,ArtefactSetTemplateName = "CSLA Data Access Library"
                 ,ArtefactSetTemplateDescription = $"A data access library for repositories, including all of its default classes"
                 ,ArtefactSetTemplateCategoryCode = Category.CategoryCode
                 ,Sequence = 2
            };

            // The batch, like every batch in these set classes, has RequiresParent true and
            // RequiresDataStructure false.
            ArtefactSetTemplateBatchDefinition base1 = new ArtefactSetTemplateBatchDefinition()
            {
                ArtefactSetTemplateBatchCode = $"BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1"
                ,ArtefactSetTemplateBatchName = "Data access class library"
                 ,ArtefactSetTemplateBatchDescription = $""
                ,RequiresParent = true
                ,RequiresDataStructure = false
                ,Sequence = 1
            };
            def.Batches.Add(base1);

            #region Members of BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1


            #region M1 Project
            // Only this project member has EditDuringCreation true; all five of its children are
            // false.
            ArtefactSetTemplateBatchMemberDefinition m1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-PROJ-CSLA-NET6_DATA_ACCESS_LIB"
                ,ArtefactNameOverrideTemplate = ""
                ,EditDuringCreation = true
            };
            base1.Members.Add(m1);

            #region M2 DI_Registrations
            // Uses the empty DI registrations template, while ClassLibrary uses the CSLA-specific
            // one.
            ArtefactSetTemplateBatchMemberDefinition m2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-CSHARP-EMPTY_DI_REGISTRATIONS"
                ,ArtefactNameOverrideTemplate = ""
                ,EditDuringCreation = false
            };
            m1.Members.Add(m2);
            #endregion
            #region M2 Concurrency Exception
            // The three exception members share the template code BI-SCRIB-CSHARP-EXCEPTION. They
            // differ only in member code and ArtefactNameOverrideTemplate, so the override value
            // is the one thing that tells them apart.
            ArtefactSetTemplateBatchMemberDefinition m3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1_1_2"
                ,ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION"
                ,ArtefactNameOverrideTemplate = "ConcurrencyException"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m3);
            #endregion
            #region M2 Incorrect Row Count Exception
            // Child suffixes count up in creation order: _1_1_1 for DI registrations, _1_1_2 to
            // _1_1_4 for the exceptions and _1_1_5 for the factory. A new child of m1 would take
            // _1_1_6.
            ArtefactSetTemplateBatchMemberDefinition m4 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1_1_3"
                ,ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION"
                ,ArtefactNameOverrideTemplate = "IncorrectRowCountException"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m4);
            #endregion
            #region M2 Unknown Return Value Exception
            ArtefactSetTemplateBatchMemberDefinition m5 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1_1_4"
                ,ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION"
                ,ArtefactNameOverrideTemplate = "UnknownReturnValueException"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m5);
            #endregion
            #region M2 Transaction Scope Factory
            // Leaves ArtefactNameOverrideTemplate empty like the DI registrations member, unlike
            // the three exceptions.
            ArtefactSetTemplateBatchMemberDefinition m6 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0-DATA_ACCESS_1_1_5"
                ,ArtefactTemplateCode = "BI-SCRIB-CSHARP-TRANS_SCOPE_FACTORY"
                ,ArtefactNameOverrideTemplate = ""
                ,EditDuringCreation = false
            };
            m1.Members.Add(m6);
            #endregion
            #endregion
            #endregion

            // The returned root reaches every member through its batch. Nothing is kept between
            // calls, so each call yields a new tree.
            return def;
        }
    }
}
