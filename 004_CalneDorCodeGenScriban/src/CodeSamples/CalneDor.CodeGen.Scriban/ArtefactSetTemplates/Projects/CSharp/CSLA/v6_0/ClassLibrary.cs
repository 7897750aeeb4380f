/*
 * Builds a set definition for a CSLA v6.0 class library. GetDefinition creates the set, attaches
 * one batch, puts a project member in that batch and nests a CSLA DI registrations member under
 * the project, then returns the root. Each call constructs new definition objects from literals,
 * so callers get the same shape every time.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.CSharp.CSLA.v6_0
{
    [DefinesArtefactSetTemplate]
    internal class ClassLibrary:IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Category binds to the v6_0 Category class of this namespace, giving
            // "PROJECTS-CSHARP-CSLA-v6_0". Moving this class to another namespace would bind a
            // different Category without any compiler error.
            ArtefactSetTemplateDefinition def = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-PROJ-CSLA-v6_0_LIB"
                 ,ArtefactSetTemplateName = "CSLA Class Library"
                 ,ArtefactSetTemplateDescription = $"A CSLA class library, including all of its default classes"
                 ,ArtefactSetTemplateCategoryCode = Category.CategoryCode
                 ,Sequence = 1
            };

            ArtefactSetTemplateBatchDefinition base1 = new ArtefactSetTemplateBatchDefinition()
            {
                ArtefactSetTemplateBatchCode = $"BI-SCRIB-PROJ-CSLA-v6_0_LIB_1"
                ,ArtefactSetTemplateBatchName = "CSLA class library"
                 ,ArtefactSetTemplateBatchDescription = $""
                ,RequiresParent = true
                ,RequiresDataStructure = false
                ,Sequence = 1
            };
            def.Batches.Add(base1);

            #region Members of BI-SCRIB-PROJ-CSLA-v6_0_LIB_1


            #region M1 Project
            // Member codes extend the batch code with one suffix per nesting level: the project is
            // ..._LIB_1_1 under batch ..._LIB_1, and its child becomes ..._LIB_1_1_1.
            ArtefactSetTemplateBatchMemberDefinition m1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0_LIB_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v6_0-NET6_CLASS_LIBRARY"
                ,ArtefactNameOverrideTemplate = ""
                ,EditDuringCreation = true
            };
            base1.Members.Add(m1);

            #region M2 DI_Registrations
            ArtefactSetTemplateBatchMemberDefinition m2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = $"BI-SCRIB-PROJ-CSLA-v6_0_LIB_1_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-DI_REGISTRATIONS"
                ,ArtefactNameOverrideTemplate = ""
                ,EditDuringCreation = false
            };
            // The DI registrations member is attached to m1, not base1, so it sits inside the
            // project. Only m1 has EditDuringCreation true.
            m1.Members.Add(m2);
            #endregion
            #endregion
            #endregion

            return def;
        }
    }
}
