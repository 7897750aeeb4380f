/*
 * Builds the set definition for a Blazor Server project targeting CSLA: one batch whose single top
 * member is the project, named WebUI, with twelve direct children. Those children cover folders,
 * Razor and cshtml pages, settings files, startup classes and two fake CSLA service classes.
 * Folders such as wwwroot, css, bootstrap, Components, Shared and Pages reuse the
 * BI-SCRIB-FOLDER-EMPTY template and carry their content as nested members. GetDefinition builds
 * the tree top-down, attaching each node to its parent's Members right after creating it, and
 * returns the root.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI.Blazor.NET3_1.CSLA
{
    [DefinesArtefactSetTemplate]
    internal class BlazorServer:IArtefactSetTemplateDefinitionFactory
    {
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Category resolves to the Category class in this NET3_1.CSLA namespace, so the set
            // lands under "PROJECTS-UI-BLAZOR-NET3_1-CSLA", not under the C# CSLA categories that
            // share the class name.
            ArtefactSetTemplateDefinition def = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER"
                 ,ArtefactSetTemplateName = "Blazor Server Project for CSLA"
                 ,ArtefactSetTemplateDescription = $"A Blazor server project, including all of its default classes"
                 ,ArtefactSetTemplateCategoryCode = Category.CategoryCode
                 ,Sequence = 1
            };

            // This is the only batch, requiring a parent and no data structure, so every member
            // below descends from it.
            ArtefactSetTemplateBatchDefinition base1 = new ArtefactSetTemplateBatchDefinition()
            {
                ArtefactSetTemplateBatchCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1"
                ,ArtefactSetTemplateBatchName = "Blazor Server Project"
                 ,ArtefactSetTemplateBatchDescription = $""
                ,RequiresParent = true
                ,RequiresDataStructure = false
                ,Sequence = 1
            };
            def.Batches.Add(base1);

            #region Members of BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1


            #region M1 Project
            // The sole member added directly to base1; everything else nests under it. It is also
            // the only member in this set with EditDuringCreation true and, unlike the other
            // project sets, it has a non-empty name override.
            ArtefactSetTemplateBatchMemberDefinition m1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER"
                ,ArtefactNameOverrideTemplate = "WebUI"
                ,EditDuringCreation = true
            };
            base1.Members.Add(m1);

            #region M2 Folder Properties
            // Properties is m1's first child, so its code appends _1 to the project's ..._1_1.
            // Later direct children count up to _1_1_12.
            ArtefactSetTemplateBatchMemberDefinition m2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "Properties"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m2);
            #endregion
            #region M2 Folder wwwroot
            // wwwroot holds the css folder, which in turn holds three stylesheets and a bootstrap
            // folder, making this the deepest branch of the tree.
            ArtefactSetTemplateBatchMemberDefinition m3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_2"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "wwwroot"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m3);

            #region M3 Folder css
            // css is added to m3, so it is a grandchild of the project with code ..._1_1_2_1.
            ArtefactSetTemplateBatchMemberDefinition m4 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_2_1"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "css"
                ,EditDuringCreation = false
            };
            m3.Members.Add(m4);

            #region M4-M6 CSS files
            // Variable names do not track the tree; a member's place is set by the Members
            // collection it is added to, here m4, the css folder.
            ArtefactSetTemplateBatchMemberDefinition m4_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_2_1_1"
                ,ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-SITE_CSS"
                ,ArtefactNameOverrideTemplate = "site.css"
                ,EditDuringCreation = false
            };
            m4.Members.Add(m4_1);
            // Each of the three stylesheets uses its own template code, so none of them depends on
            // a name override to be told apart.
            ArtefactSetTemplateBatchMemberDefinition m4_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_2_1_2"
                ,ArtefactTemplateCode = "BI-SCRIB-CSS-LIST_CSS"
                ,ArtefactNameOverrideTemplate = "list.css"
                ,EditDuringCreation = false
            };
            m4.Members.Add(m4_2);
            // form.css is the third child of css, hence suffix _1_1_2_1_3; the bootstrap folder
            // that follows takes _1_1_2_1_4.
            ArtefactSetTemplateBatchMemberDefinition m4_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_2_1_3"
                ,ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-FORM_CSS"
                ,ArtefactNameOverrideTemplate = "form.css"
                ,EditDuringCreation = false
            };
            m4.Members.Add(m4_3);
            #endregion
            #region M4 Folder bootstrap
            // bootstrap is added to m4, so it sits inside css rather than beside it, which matches
            // its code.
            ArtefactSetTemplateBatchMemberDefinition m5 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_2_1_4"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "bootstrap"
                ,EditDuringCreation = false
            };
            m4.Members.Add(m5);

            #region M5-M6 Bootstrap CSS
            // bootstrap.min.css is the single child of bootstrap and the deepest member in the
            // set, five suffix levels beyond the batch code: _1, _2, _1, _4, _1.
            ArtefactSetTemplateBatchMemberDefinition m5_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_2_1_4_1"
                ,ArtefactTemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN"
                ,ArtefactNameOverrideTemplate = "bootstrap.min.css"
                ,EditDuringCreation = false
            };
            m5.Members.Add(m5_1);
            #endregion

            #endregion
            #endregion
            #endregion

            #region M2 Folder Components
            // Components is m1's third child (_1_1_3) and holds Index.razor plus the Shared
            // folder.
            ArtefactSetTemplateBatchMemberDefinition m6 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_3"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "Components"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m6);

            #region Index.razor
            // Index.razor goes into Components, not Pages, because it is added to m6.
            ArtefactSetTemplateBatchMemberDefinition m7 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_3_1"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR"
                ,ArtefactNameOverrideTemplate = "Index.razor"
                ,EditDuringCreation = false
            };
            m6.Members.Add(m7);
            #endregion

            #region M3 Folder Shared
            // Shared is the second child of Components (_1_1_3_2), so its two Razor files get
            // codes ending _1_1_3_2_1 and _1_1_3_2_2.
            ArtefactSetTemplateBatchMemberDefinition m8 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_3_2"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "Shared"
                ,EditDuringCreation = false
            };
            m6.Members.Add(m8);
            
            #region M4 Razor files
            // The trailing a keeps these names apart from the css-folder locals m4_1 and m4_2
            // declared earlier in this method, since C# does not allow two locals with one name in
            // the same scope.
            ArtefactSetTemplateBatchMemberDefinition m4_1a = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_3_2_1"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-LAYOUT_RAZOR"
                ,ArtefactNameOverrideTemplate = "MainLayout.razor"
                ,EditDuringCreation = false
            };
            m8.Members.Add(m4_1a);
            ArtefactSetTemplateBatchMemberDefinition m4_2a = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_3_2_2"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NAVMENU_RAZOR"
                ,ArtefactNameOverrideTemplate = "NavMenu.razor"
                ,EditDuringCreation = false
            };
            m8.Members.Add(m4_2a);
            #endregion

            #endregion
            #endregion

            #region M2 Folder Pages
            // Pages is m1's fourth child and receives the three cshtml-related members, whose
            // codes run _1_1_4_1 to _1_1_4_3 in the order they are added.
            ArtefactSetTemplateBatchMemberDefinition m9 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_4"
                ,ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY"
                ,ArtefactNameOverrideTemplate = "Pages"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m9);
            #region M3 CSHTML / CS files
            // _Host.cshtml and its code-behind _Host.cshtml.cs are separate members with separate
            // templates, both placed in Pages.
            ArtefactSetTemplateBatchMemberDefinition m3_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_4_1"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-HOST_CSHTML"
                ,ArtefactNameOverrideTemplate = "_Host.cshtml"
                ,EditDuringCreation = false
            };
            m9.Members.Add(m3_1);
            ArtefactSetTemplateBatchMemberDefinition m3_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_4_2"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-HOST_CSHTML_CS"
                ,ArtefactNameOverrideTemplate = "_Host.cshtml.cs"
                ,EditDuringCreation = false
            };
            m9.Members.Add(m3_2);
            ArtefactSetTemplateBatchMemberDefinition m3_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_4_3"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-ERROR_CSHTML"
                ,ArtefactNameOverrideTemplate = "Error.cshtml"
                ,EditDuringCreation = false
            };
            m9.Members.Add(m3_3);
            #endregion
            #endregion

            #region M2 Imports.razor
            // From here the remaining members are added straight to m1, so they sit at the project
            // root with codes _1_1_5 through _1_1_12.
            ArtefactSetTemplateBatchMemberDefinition m10 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_5"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-IMPORTS_RAZOR"
                ,ArtefactNameOverrideTemplate = "_Imports.razor"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m10);
            #endregion

            #region M2 App.razor
            ArtefactSetTemplateBatchMemberDefinition m11 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_6"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APP_RAZOR"
                ,ArtefactNameOverrideTemplate = "App.razor"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m11);
            #endregion

            #region M2 appsettings
            // The two settings files are consecutive root members, _1_1_7 and _1_1_8, each with
            // its own template.
            ArtefactSetTemplateBatchMemberDefinition m13 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_7"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_JSON"
                ,ArtefactNameOverrideTemplate = "appsettings.json"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m13);
            ArtefactSetTemplateBatchMemberDefinition m14 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_8"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_DEV_JSON"
                ,ArtefactNameOverrideTemplate = "appsettings.development.json"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m14);
            #endregion

            #region M2 Program
            // Program and Startup have name overrides without a file extension, unlike the Razor,
            // cshtml, json and css members above.
            ArtefactSetTemplateBatchMemberDefinition m15 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_9"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-PROGRAM"
                ,ArtefactNameOverrideTemplate = "Program"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m15);
            #endregion

            #region M2 Startup
            ArtefactSetTemplateBatchMemberDefinition m16 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_10"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-STARTUP"
                ,ArtefactNameOverrideTemplate = "Startup"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m16);
            #endregion

            #region M2 FakeApplicationContextManager
            // The two fake CSLA service classes close the list as m1's eleventh and twelfth
            // children.
            ArtefactSetTemplateBatchMemberDefinition m17 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_11"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_APP_CONTEXT_MGR"
                ,ArtefactNameOverrideTemplate = "FakeApplicationContextManager"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m17);
            #endregion
            #region M2 FakeAuthenticationStateProvider
            ArtefactSetTemplateBatchMemberDefinition m18 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER_1_1_12"
                ,ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_AUTH_STATE_PROVIDER"
                ,ArtefactNameOverrideTemplate = "FakeAuthenticationStateProvider"
                ,EditDuringCreation = false
            };
            m1.Members.Add(m18);
            #endregion

            #endregion

            #endregion

            // Nothing is kept between calls; each call to GetDefinition builds and returns a fresh
            // tree.
            return def;
        }
    }
}
