/*
 * Builds a nested definition tree that describes a Blazor Server solution using CSLA, for a
 * template engine to expand. GetDefinition creates one set definition holding two wizard
 * properties, SolutionName and SolutionFolder, and one batch. The batch holds a single solution
 * member, and that member's Members list nests six projects, each with its own folders and files.
 * Name and default-value templates refer back to the two wizard properties through {{...}}
 * placeholders, so project names and output folders follow what the user enters. The class has no
 * fields, so every call builds a fresh tree and nothing is shared between calls.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA.v6_0
{
    /// <summary>
    /// Implements the definition-factory interface with one method and no state, so nothing needs
    /// initialising before GetDefinition is called.
    /// </summary>
    internal class BlazorServer : IArtefactSetTemplateDefinitionFactory
    {
        /// <summary>
        /// Works top-down: each item is created, added to its parent's Members, Properties or
        /// PropertyOverrides list, and then given its own children or overrides. There is no
        /// try/catch, so a failing Add propagates and no tree is returned.
        /// </summary>
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // Root record of the set. Every batch and member code below starts with this code and
            // adds an underscore-separated suffix. That keeps all codes in this file distinct, so
            // a new member needs a suffix not already used here.
            ArtefactSetTemplateDefinition asetDef = new ArtefactSetTemplateDefinition()
            {
                ArtefactSetTemplateCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER",
                ArtefactSetTemplateName = "Blazor Server Solution using CSLA",
                ArtefactSetTemplateDescription = "A Blazor server solution, using CSLA",
                ArtefactSetTemplateCategoryCode = "SOLUTIONS-CSLA-v6_0",
                Sequence = 1
            };

            // Overall wizard properties
            ArtefactSetTemplatePropertyDefinition propDef;

            // SolutionName feeds every {{SolutionName}} placeholder below. For example, a value of
            // Shop gives project names Shop.WebUI, Shop.UIControl, Shop.Objects, Shop.DataAccess,
            // Shop.DataStorage and Shop.UIControl.UnitTests, and the default DatabaseName in
            // appsettings.development.json.
            propDef = new ArtefactSetTemplatePropertyDefinition()
            {
                PropertyName = "SolutionName",
                PropertyFriendlyName = "Solution Name",
                PropertyDescription = "The name of the overall solution",
                DefaultValueTemplate = "",
                EditorTypeCode = "TEXTBOX",
                Sequence = 1
            };
            // The two properties are added in the same order as their Sequence values, 1 then 2.
            asetDef.Properties.Add(propDef);

            // The default literal uses doubled backslashes only for C# escaping; the stored text
            // is C:\Temp\Demo. The validation XML requires a value and forbids a trailing slash.
            // Every output-folder override below appends a backslash and a subfolder to this
            // value. If the text is substituted as-is, C:\Temp\Demo\ would become
            // C:\Temp\Demo\\WebUI.
            propDef = new ArtefactSetTemplatePropertyDefinition()
            {
                PropertyName = "SolutionFolder",
                PropertyFriendlyName = "Solution Folder",
                PropertyDescription = "The folder into which to place the solution",
                DefaultValueTemplate = "C:\\Temp\\Demo",
                ValidationRulesXML = "<ValidationRules><Required /><NoTrailingSlash /></ValidationRules>",
                EditorTypeCode = "TEXTBOX",
                Sequence = 2,
            };
            // SolutionFolder is added after SolutionName, matching its Sequence of 2.
            asetDef.Properties.Add(propDef);


            #region Batch - BLAZOR SERVER SOLUTION
            // The only batch in this set, with both Requires flags false. It is added to the set
            // at once and filled afterwards through batchDef.
            ArtefactSetTemplateBatchDefinition batchDef = new ArtefactSetTemplateBatchDefinition()
            {
                ArtefactSetTemplateBatchCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1",
                ArtefactSetTemplateBatchName = "Blazor Server Solution",
                ArtefactSetTemplateBatchDescription = "Complete Blazor Server Solution using CSLA, with all required projects",
                RequiresParent = false,
                RequiresDataStructure = false,
                Sequence = 1
            };

            // The batch goes into the set before any member is attached; all members below are
            // reached through the batchDef variable.
            asetDef.Batches.Add(batchDef);

            // batch definition BLAZOR_SERVER_1
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1;

            // The batch's root member is the solution itself, named by the SolutionName
            // placeholder. All six projects nest in this member's Members, not in the batch's, so
            // the batch's Members list holds only this one item.
            batchMemberDef_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1",
                ArtefactTemplateCode = "BI-SCRIB-SLN-EMPTY",
                ArtefactNameOverrideTemplate = "{{SolutionName}}",
                EditDuringCreation = true
            };
            // This is the only Add on batchDef.Members in the method.
            batchDef.Members.Add(batchMemberDef_1_1);

            // Declared once and used only for the solution's OutputFolder override.
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition propOverrideDef_1_1;

            // Sets the solution's OutputFolder default to exactly the chosen SolutionFolder. Each
            // project below overrides the same property with a named subfolder of that folder.
            propOverrideDef_1_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "OutputFolder",
                DefaultValueTemplate = "{{SolutionFolder}}"
            };
            // Added after the solution member is already in the batch; the projects follow the
            // same add-then-fill order.
            batchMemberDef_1_1.PropertyOverrides.Add(propOverrideDef_1_1);

            #region project 1 - webui

            // Project 1, the web UI.
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2;

            // Named {{SolutionName}}.WebUI. EditDuringCreation is true for the solution and all
            // six projects, and false for every folder and file member in this method.
            batchMemberDef_1_1_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2",
                ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET6-CSLA-BLAZOR_SERVER",
                ArtefactNameOverrideTemplate = "{{SolutionName}}.WebUI",
                EditDuringCreation = true
            };
            // Added to the solution member's Members, which makes it a project of the solution
            // rather than a second root in the batch.
            batchMemberDef_1_1.Members.Add(batchMemberDef_1_1_2);

            // This variable is reused further down for the DatabaseName override on
            // appsettings.development.json.
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition propOverrideDef_1_1_2_1;

            // With the default SolutionFolder of C:\Temp\Demo, this template becomes
            // C:\Temp\Demo\WebUI once the placeholder is filled. The doubled backslash in the
            // literal is a single backslash in the string.
            propOverrideDef_1_1_2_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "OutputFolder",
                DefaultValueTemplate = "{{SolutionFolder}}\\WebUI"
            };
            // Attached after the project was added to the solution. The UIControl, Objects,
            // DataAccess, DataStorage and Tests projects attach their OutputFolder overrides in
            // the same order.
            batchMemberDef_1_1_2.PropertyOverrides.Add(propOverrideDef_1_1_2_1);

            //FOLDER - Properties
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_1_1;

            //FOLDER
            batchMemberDef_1_1_2_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Properties",
                EditDuringCreation = false
            };
            // Folder members all use BI-SCRIB-FOLDER-EMPTY and differ only in the literal name
            // override. None of them use a placeholder, so folder names do not change with the
            // user's input.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_1_1);

            // FOLDER - wwwroot
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_2;

            // wwwroot is a direct child of the WebUI project, beside Properties.
            batchMemberDef_1_1_2_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_2",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "wwwroot",
                EditDuringCreation = false
            };
            // Must be added before its css child is attached below it.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_2);

            // This variable holds the css folder; the bootstrap folder is later added to it as
            // well.
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_2_1;

            // FOLDER - wwwroot - css
            batchMemberDef_1_1_2_2_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_2_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "css",
                EditDuringCreation = false
            };
            // css nests under wwwroot rather than under the project root.
            batchMemberDef_1_1_2_2.Members.Add(batchMemberDef_1_1_2_2_1);

            //Items under- wwwroot/css
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_2_1_1;

            // site.css - main box layout
            batchMemberDef_1_1_2_2_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_2_1_1",
                ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-NET6-SITE_CSS",
                ArtefactNameOverrideTemplate = "site.css",
                EditDuringCreation = false
            };
            // One variable is reused for site.css, list.css and form.css. Each Add must run before
            // the variable is given its next new member; otherwise the earlier item would never be
            // attached to css.
            batchMemberDef_1_1_2_2_1.Members.Add(batchMemberDef_1_1_2_2_1_1);

            // list.css
            batchMemberDef_1_1_2_2_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_2_1_2",
                ArtefactTemplateCode = "BI-SCRIB-CSS-LIST_CSS",
                ArtefactNameOverrideTemplate = "list.css",
                EditDuringCreation = false
            };
            // list.css is attached to css, beside site.css.
            batchMemberDef_1_1_2_2_1.Members.Add(batchMemberDef_1_1_2_2_1_1);

            // form.css
            batchMemberDef_1_1_2_2_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_2_1_3",
                ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-FORM_CSS",
                ArtefactNameOverrideTemplate = "form.css",
                EditDuringCreation = false
            };
            // form.css completes the three stylesheets held in css.
            batchMemberDef_1_1_2_2_1.Members.Add(batchMemberDef_1_1_2_2_1_1);

            // folder - bootstrap
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_2_1_2;

            // Its code suffix is out of step with the numbering of its siblings, but it is still
            // distinct from every other code in this method.
            batchMemberDef_1_1_2_2_1_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_3_1_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "bootstrap",
                EditDuringCreation = false
            };
            // The bootstrap folder is added to the css member, not to wwwroot, so the path it
            // forms is wwwroot, then css, then bootstrap.
            batchMemberDef_1_1_2_2_1.Members.Add(batchMemberDef_1_1_2_2_1_2);

            // css - bootstrap.min.css
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_2_1_3;

            // Its code suffix extends the bootstrap folder's code.
            batchMemberDef_1_1_2_2_1_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_3_1_1_1",
                ArtefactTemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN",
                ArtefactNameOverrideTemplate = "bootstrap.min.css",
                EditDuringCreation = false
            };
            // bootstrap.min.css is the only item placed inside the bootstrap folder.
            batchMemberDef_1_1_2_2_1_2.Members.Add(batchMemberDef_1_1_2_2_1_3);

            // folder - Components
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_3;

            // Components is a direct child of the WebUI project, beside wwwroot and Pages.
            batchMemberDef_1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_4",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Components",
                EditDuringCreation = false
            };
            // The variable is reassigned later for six root-level files, but this folder stays
            // where it is added here.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_3);

            // items under Components

            //Index.razor
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_3_1;

            // Index.razor uses the BI-SCRIB-BLAZOR-EMPTY_RAZOR template rather than one of the
            // NET6-specific razor templates used in Shared.
            batchMemberDef_1_1_2_3_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_4_1",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR",
                ArtefactNameOverrideTemplate = "Index.razor",
                EditDuringCreation = false
            };
            // Index.razor is placed directly in Components.
            batchMemberDef_1_1_2_3.Members.Add(batchMemberDef_1_1_2_3_1);

            // folder - shared
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_3_1_1;

            // The variable name extends Index.razor's, but the Shared folder is not placed inside
            // Index.razor.
            batchMemberDef_1_1_2_3_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_4_1_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Shared",
                EditDuringCreation = false
            };
            // Shared is added to Components, so it becomes a sibling of Index.razor.
            batchMemberDef_1_1_2_3.Members.Add(batchMemberDef_1_1_2_3_1_1);

            // - shared items

            // MainLayout.razor
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_3_1_1_1;

            // One variable is reused for the four Shared files: MainLayout.razor,
            // MainLayout.razor.css, NavMenu.razor and NavMenu.razor.css.
            batchMemberDef_1_1_2_3_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_4_1_1_1",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-MAIN_LAYOUT_RAZOR",
                ArtefactNameOverrideTemplate = "MainLayout.razor",
                EditDuringCreation = false
            };
            // Each of the four Shared files is added before the variable receives the next one.
            batchMemberDef_1_1_2_3_1_1.Members.Add(batchMemberDef_1_1_2_3_1_1_1);

            // MainLayout.razor.css

            batchMemberDef_1_1_2_3_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_4_1_1_2",
                ArtefactTemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-MAIN_LAYOUT_RAZOR_CSS",
                ArtefactNameOverrideTemplate = "MainLayout.razor.css",
                EditDuringCreation = false
            };
            // MainLayout.razor.css sits beside MainLayout.razor in Shared and has its own template
            // code.
            batchMemberDef_1_1_2_3_1_1.Members.Add(batchMemberDef_1_1_2_3_1_1_1);

            // NavMenu.razor
            batchMemberDef_1_1_2_3_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_4_1_1_3",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-NAVMENU_RAZOR",
                ArtefactNameOverrideTemplate = "NavMenu.razor",
                EditDuringCreation = false
            };
            // NavMenu.razor joins the two layout files in Shared.
            batchMemberDef_1_1_2_3_1_1.Members.Add(batchMemberDef_1_1_2_3_1_1_1);

            // NavMenu.razor.css

            batchMemberDef_1_1_2_3_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_4_1_1_4",
                ArtefactTemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-NAV_MENU_RAZOR_CSS",
                ArtefactNameOverrideTemplate = "NavMenu.razor.css",
                EditDuringCreation = false
            };
            // NavMenu.razor.css is the last of the four items in Shared.
            batchMemberDef_1_1_2_3_1_1.Members.Add(batchMemberDef_1_1_2_3_1_1_1);

            // Folder - Pages
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_4;

            // Pages is another direct child of the WebUI project.
            batchMemberDef_1_1_2_4 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_5",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Pages",
                EditDuringCreation = false
            };
            // Pages is added to the WebUI project before its three .cshtml children are created.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_4);

            // items under Pages

            // _Host.cshtml
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_4_1;

            // _Host.cshtml uses a SERVER-CSLA template, unlike the plain SERVER templates of
            // _Layout.cshtml and Error.cshtml.
            batchMemberDef_1_1_2_4_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_5_1",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-HOST_CSHTML",
                ArtefactNameOverrideTemplate = "_Host.cshtml",
                EditDuringCreation = false
            };
            // Each Pages item has its own variable, unlike the files in css and Shared.
            batchMemberDef_1_1_2_4.Members.Add(batchMemberDef_1_1_2_4_1);

            // _Layout.cshtml
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_4_2;

            // _Layout.cshtml is the second of the three Pages files.
            batchMemberDef_1_1_2_4_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_5_2",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-LAYOUT_CSHTML",
                ArtefactNameOverrideTemplate = "_Layout.cshtml",
                EditDuringCreation = false
            };
            // _Layout.cshtml is placed in Pages beside _Host.cshtml.
            batchMemberDef_1_1_2_4.Members.Add(batchMemberDef_1_1_2_4_2);

            // Error.cshtml
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_2_4_3;

            // Error.cshtml is the last of the three Pages files.
            batchMemberDef_1_1_2_4_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_5_3",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-ERROR_CSHTML",
                ArtefactNameOverrideTemplate = "Error.cshtml",
                EditDuringCreation = false
            };
            // This completes the Pages folder.
            batchMemberDef_1_1_2_4.Members.Add(batchMemberDef_1_1_2_4_3);


            // _Imports.razor
            batchMemberDef_1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_6",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-IMPORTS_RAZOR",
                ArtefactNameOverrideTemplate = "_Imports.razor",
                EditDuringCreation = false
            };
            // batchMemberDef_1_1_2_3 last held the Components folder, which already sits in the
            // project's Members with its children. Reassigning the variable does not move that
            // folder. This member and the five after it are added to the WebUI project root,
            // beside Components, not inside it.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_3);

            // App.razor
            batchMemberDef_1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_7",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APP_RAZOR",
                ArtefactNameOverrideTemplate = "App.razor",
                EditDuringCreation = false
            };
            // App.razor is added to the WebUI project root.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_3);



            // appsettings.json
            batchMemberDef_1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_8",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_JSON",
                ArtefactNameOverrideTemplate = "appsettings.json",
                EditDuringCreation = false
            };
            // appsettings.json takes no property overrides.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_3);

            // appsettings.Development.json
            batchMemberDef_1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_9",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_DEV_JSON",
                ArtefactNameOverrideTemplate = "appsettings.development.json",
                EditDuringCreation = false
            };

            // The WebUI OutputFolder override variable is reused here for a new DatabaseName
            // override. With a SolutionName of Shop, the DatabaseName default becomes Shop.
            propOverrideDef_1_1_2_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "DatabaseName",
                DefaultValueTemplate = "{{SolutionName}}"
            };
            // The override is attached before its member is added to the project, the reverse of
            // the add-then-fill order used for the projects.
            batchMemberDef_1_1_2_3.PropertyOverrides.Add(propOverrideDef_1_1_2_1);

            // appsettings.development.json is added to the project only after its override is
            // attached. It is the only file in this method with a property override.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_3);

            // Program.cs
            batchMemberDef_1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_10",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-PROGRAM",
                ArtefactNameOverrideTemplate = "Program",
                EditDuringCreation = false
            };
            // Program and FakeClaimsPrincipalSubsystem are named without a file extension, unlike
            // the razor, cshtml, css and json members.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_3);


            // FakeClaimsPrincipalSubsystem
            batchMemberDef_1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_2_11",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-CSLA-FAKE_CLAIMS_PRINCIPAL_SUBSYSTEM",
                ArtefactNameOverrideTemplate = "FakeClaimsPrincipalSubsystem",
                EditDuringCreation = false
            };
            // FakeClaimsPrincipalSubsystem is the last of the six files at the WebUI project root.
            batchMemberDef_1_1_2.Members.Add(batchMemberDef_1_1_2_3);

            #endregion

            #region project 2 - uiorchestration

            // Project 2. Its template code carries UIORCH, while its name ends in UIControl.
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_3;

            // project
            batchMemberDef_1_1_3 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_3",
                ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-UIORCH-NET6_CLASS_LIBRARY",
                ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl",
                EditDuringCreation = true
            };
            // This project is a second child of the solution member, a sibling of WebUI.
            batchMemberDef_1_1.Members.Add(batchMemberDef_1_1_3);

            // Used only for this project's OutputFolder override.
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition propOverrideDef_1_1_3_1;

            // With the default SolutionFolder, this becomes C:\Temp\Demo\UIControl.
            propOverrideDef_1_1_3_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "OutputFolder",
                DefaultValueTemplate = "{{SolutionFolder}}\\UIControl"
            };
            // Attached after the project is added to the solution, as for WebUI.
            batchMemberDef_1_1_3.PropertyOverrides.Add(propOverrideDef_1_1_3_1);

            //FOLDER - Navigation
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_3_1;

            //FOLDER
            batchMemberDef_1_1_3_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_3_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Navigation",
                EditDuringCreation = false
            };
            // Navigation is a direct child of the UIControl project.
            batchMemberDef_1_1_3.Members.Add(batchMemberDef_1_1_3_1);

            // Folder Navigation - INavigator.cs
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_3_1_1;

            // INavigator and Navigator share this variable. Each Add runs before the next
            // reassignment, so both files land in Navigation.
            batchMemberDef_1_1_3_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_3_1_1",
                ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-INAVIGATOR",
                ArtefactNameOverrideTemplate = "INavigator",
                EditDuringCreation = false
            };
            // INavigator is placed in the Navigation folder.
            batchMemberDef_1_1_3_1.Members.Add(batchMemberDef_1_1_3_1_1);

            // Folder Navigation - Navigator.cs
            batchMemberDef_1_1_3_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_3_1_2",
                ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-NAVIGATOR",
                ArtefactNameOverrideTemplate = "Navigator",
                EditDuringCreation = false
            };
            // Navigator joins INavigator in Navigation.
            batchMemberDef_1_1_3_1.Members.Add(batchMemberDef_1_1_3_1_1);

            // ServiceCollectionExtensions.cs
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_3_2;

            // ServiceCollectionExtensions sits at the UIControl project root, not in Navigation.
            batchMemberDef_1_1_3_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_3_2",
                ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-DI_REGISTRATIONS",
                ArtefactNameOverrideTemplate = "ServiceCollectionExtensions",
                EditDuringCreation = false
            };
            // Added to the UIControl project itself, beside Navigation.
            batchMemberDef_1_1_3.Members.Add(batchMemberDef_1_1_3_2);

            // Routes
            batchMemberDef_1_1_3_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_3_3",
                ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-ROUTES",
                ArtefactNameOverrideTemplate = "Routes",
                EditDuringCreation = false
            };
            // The variable is reused for Routes, which is also added at the UIControl project
            // root.
            batchMemberDef_1_1_3.Members.Add(batchMemberDef_1_1_3_2);



            #endregion

            #region project 3 objects


            // project Objects
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_4;

            // Project 3, built from a CSLA v6.0 class-library template.
            batchMemberDef_1_1_4 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_4",
                ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v6_0-NET6_CLASS_LIBRARY",
                ArtefactNameOverrideTemplate = "{{SolutionName}}.Objects",
                EditDuringCreation = true
            };
            // This project is a third child of the solution member.
            batchMemberDef_1_1.Members.Add(batchMemberDef_1_1_4);

            // This override variable is reused for the DataAccess, DataStorage and Tests projects.
            // Each time it gets a new object that is attached to one project only.
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition propOverrideDef_1_1_4_1;

            // - project level overrides
            propOverrideDef_1_1_4_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "OutputFolder",
                DefaultValueTemplate = "{{SolutionFolder}}\\Objects"
            };
            // With the default SolutionFolder, the Objects project defaults to
            // C:\Temp\Demo\Objects.
            batchMemberDef_1_1_4.PropertyOverrides.Add(propOverrideDef_1_1_4_1);

            //FOLDER
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_4_1;

            // DataContracts is a folder member with no children.
            batchMemberDef_1_1_4_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_4_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "DataContracts",
                EditDuringCreation = false
            };
            // DataContracts is added to the Objects project root.
            batchMemberDef_1_1_4.Members.Add(batchMemberDef_1_1_4_1);

            // project Objects - DI registrations
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_4_2;

            // Uses the CSLA v6.0 DI registrations template, while DataAccess uses its own
            // data-access registrations template.
            batchMemberDef_1_1_4_2 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_4_2",
                ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-DI_REGISTRATIONS",
                ArtefactNameOverrideTemplate = "",
                EditDuringCreation = false
            };
            // This member sits at the Objects project root, beside DataContracts.
            batchMemberDef_1_1_4.Members.Add(batchMemberDef_1_1_4_2);


            #endregion

            #region project 4 data access
            // project DataAccess
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_5;

            // Project 4, the data-access library.
            batchMemberDef_1_1_5 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_5",
                ArtefactTemplateCode = "BI-SCRIB-PROJ-CSLA-NET6_DATA_ACCESS_LIB",
                ArtefactNameOverrideTemplate = "{{SolutionName}}.DataAccess",
                EditDuringCreation = true
            };
            // This project is a fourth child of the solution member.
            batchMemberDef_1_1.Members.Add(batchMemberDef_1_1_5);

            // With the default SolutionFolder, this becomes C:\Temp\Demo\DataAccess.
            propOverrideDef_1_1_4_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "OutputFolder",
                DefaultValueTemplate = "{{SolutionFolder}}\\DataAccess"
            };
            // The reused override variable now holds the DataAccess folder default.
            batchMemberDef_1_1_5.PropertyOverrides.Add(propOverrideDef_1_1_4_1);

            // project DataAccess - DI registrations
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_5_1;

            // The registrations file is the only member of the DataAccess project.
            batchMemberDef_1_1_5_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_5_1",
                ArtefactTemplateCode = "BI-SCRIB-CSHARP-DATA_ACCESS-NET6-DI_REGISTRATIONS",
                ArtefactNameOverrideTemplate = "",
                EditDuringCreation = false
            };
            // The registrations file is placed directly in the DataAccess project.
            batchMemberDef_1_1_5.Members.Add(batchMemberDef_1_1_5_1);
            #endregion

            #region project 5 data storage
            // project DataStorage
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_6;

            // Project 5 uses a T-SQL database project template.
            batchMemberDef_1_1_6 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_6",
                ArtefactTemplateCode = "BI-SCRIB-PROJ-T_SQL-DATABASE_PROJECT",
                ArtefactNameOverrideTemplate = "{{SolutionName}}.DataStorage",
                EditDuringCreation = true
            };
            // This project is a fifth child of the solution member.
            batchMemberDef_1_1.Members.Add(batchMemberDef_1_1_6);

            // With the default SolutionFolder, this becomes C:\Temp\Demo\DataStorage.
            propOverrideDef_1_1_4_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "OutputFolder",
                DefaultValueTemplate = "{{SolutionFolder}}\\DataStorage"
            };
            // The same override variable, now set for DataStorage.
            batchMemberDef_1_1_6.PropertyOverrides.Add(propOverrideDef_1_1_4_1);

            //FOLDER dbo
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_6_1;

            // The batchMemberDef_1_1_6_1 variable holds dbo first, then Properties, then Security.
            batchMemberDef_1_1_6_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_6_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "dbo",
                EditDuringCreation = false
            };
            // dbo is added to the DataStorage project root.
            batchMemberDef_1_1_6.Members.Add(batchMemberDef_1_1_6_1);

            //FOLDER under dbo - Stored Procedures
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_6_1_1;

            // Stored Procedures and Tables share this variable; each is added before the next
            // reassignment.
            batchMemberDef_1_1_6_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_6_1_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Stored Procedures",
                EditDuringCreation = false
            };
            // Stored Procedures is placed inside dbo.
            batchMemberDef_1_1_6_1.Members.Add(batchMemberDef_1_1_6_1_1);

            //FOLDER under dbo - Tables
            batchMemberDef_1_1_6_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_6_1_2",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Tables",
                EditDuringCreation = false
            };
            // Tables is placed inside dbo, beside Stored Procedures.
            batchMemberDef_1_1_6_1.Members.Add(batchMemberDef_1_1_6_1_1);

            //FOLDER
            batchMemberDef_1_1_6_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_6_2",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Properties",
                EditDuringCreation = false
            };
            // After reassignment, Properties is added to the project root, and dbo keeps its two
            // subfolders.
            batchMemberDef_1_1_6.Members.Add(batchMemberDef_1_1_6_1);

            //FOLDER Security
            batchMemberDef_1_1_6_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_6_3",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Security",
                EditDuringCreation = false
            };
            // Security is added at the project root and is what batchMemberDef_1_1_6_1 holds when
            // the role is attached below.
            batchMemberDef_1_1_6.Members.Add(batchMemberDef_1_1_6_1);

            // security role UIRights
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_6_1_1_1;

            // The UIRights role uses a T-SQL database-role template.
            batchMemberDef_1_1_6_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_6_4",
                ArtefactTemplateCode = "BI-SCRIB-TSQL-DATABASE-ROLE",
                ArtefactNameOverrideTemplate = "UIRights",
                EditDuringCreation = false
            };
            // Because the variable now holds Security, the UIRights role nests inside Security
            // rather than dbo or Properties.
            batchMemberDef_1_1_6_1.Members.Add(batchMemberDef_1_1_6_1_1_1);


            #endregion


            #region project 6 tests

            // project Tests
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_7;

            // Project 6, an MSTest project named {{SolutionName}}.UIControl.UnitTests.
            batchMemberDef_1_1_7 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_7",
                ArtefactTemplateCode = "BI-SCRIB-PROJ-TESTS-MSTEST_CSLA_NET6",
                ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl.UnitTests",
                EditDuringCreation = true
            };
            // The Tests project is the sixth and last child of the solution member.
            batchMemberDef_1_1.Members.Add(batchMemberDef_1_1_7);

            // - project level overrides
            propOverrideDef_1_1_4_1 = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
            {
                PropertyName = "OutputFolder",
                DefaultValueTemplate = "{{SolutionFolder}}\\Tests\\UIControl"
            };
            // The folder is two levels below SolutionFolder, Tests then UIControl, giving
            // C:\Temp\Demo\Tests\UIControl with the defaults.
            batchMemberDef_1_1_7.PropertyOverrides.Add(propOverrideDef_1_1_4_1);

            // project Tests - FOLDER
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_7_1;

            //FOLDER - Fakes
            batchMemberDef_1_1_7_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_7_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Fakes",
                EditDuringCreation = false
            };
            // Fakes is the only folder at the Tests project root.
            batchMemberDef_1_1_7.Members.Add(batchMemberDef_1_1_7_1);

            // project Tests - FOLDER - Fakes - FakeNavigator
            ArtefactSetTemplateBatchMemberDefinition batchMemberDef_1_1_7_1_1;

            // FakeNavigator uses an MSTest fake-navigator template.
            batchMemberDef_1_1_7_1_1 = new ArtefactSetTemplateBatchMemberDefinition()
            {
                ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_SERVER_1_1_7_1_1",
                ArtefactTemplateCode = "BI-SCRIB-TESTS-MSTEST-UIORCHESTRATION-FAKE_NAVIGATOR",
                ArtefactNameOverrideTemplate = "FakeNavigator",
                EditDuringCreation = false
            };
            // FakeNavigator is placed inside Fakes.
            batchMemberDef_1_1_7_1.Members.Add(batchMemberDef_1_1_7_1_1);

            #endregion


            #endregion

            // Returns the completed tree: two wizard properties, one batch and one solution member
            // holding six projects.
            return asetDef;
        }
    }
}
