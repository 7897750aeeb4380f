/*
 * Builds, in memory, an artefact set template definition for a hosted solution: top-level
 * metadata, two user-entered properties (SolutionName and SolutionFolder), one batch, and a tree
 * of 62 batch members rooted at a single solution member. Each member points at an artefact
 * template by code and gives a name override. Some members also override a property default
 * through {{...}} placeholders that refer to the two set properties. Nesting comes only from which
 * parent's Members collection a member is added to, not from variable names or member codes.
 * Nothing is shared between calls, and the definition is returned without being stored.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA.v5_5;

/// <summary>
/// Has no fields or constructor logic, so every instance behaves the same. Its single job is the
/// interface's factory method below.
/// </summary>
internal class BlazorWASM : IArtefactSetTemplateDefinitionFactory
{
    /// <summary>
    /// Fills a new definition on each call, with no input and no branching. The order of the Add
    /// calls sets the order of items within each Members, Batches and Properties collection. Of the
    /// 62 members, eight hang directly off the solution member: the .editorconfig file and seven
    /// projects (WASM, Server, UIControl, Objects, DataAccess, DataStorage, Tests). Every project
    /// sets an OutputFolder override under {{SolutionFolder}}.
    /// </summary>
    public ArtefactSetTemplateDefinition GetDefinition()
    {
        // Batches and Properties are used below without being created here, so the definition's
        // constructor must provide non-null collections or the first Add throws.
        ArtefactSetTemplateDefinition myResult = new ArtefactSetTemplateDefinition();
        // Every batch and member code in this method starts with this set code plus a numeric
        // path, except the DataAccess children, which use their own prefix.
        myResult.ArtefactSetTemplateCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM";
        myResult.ArtefactSetTemplateName = "Blazor WASM Hosted Solution using CSLA";
        myResult.ArtefactSetTemplateDescription = @"A Blazor WASM hosted solution, using CSLA";
        // The category code carries the same v5_5 suffix as this class's namespace folder.
        myResult.ArtefactSetTemplateCategoryCode = "SOLUTIONS-CSLA-v5_5";
        // Orders this definition among others; the value 2 is only meaningful relative to the
        // Sequence of sibling definitions.
        myResult.Sequence = 2;

        // Reused for both set properties. A fresh instance is assigned before each fill, so the
        // two entries added to Properties are distinct objects.
        ArtefactSetTemplatePropertyDefinition myProperty;
        // The only batch in this definition. Every member below descends from it through the
        // solution member added at the end of the batch setup.
        ArtefactSetTemplateBatchDefinition myBatch1 = new ArtefactSetTemplateBatchDefinition();

        myBatch1.ArtefactSetTemplateBatchCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1";
        myBatch1.ArtefactSetTemplateBatchName = "Blazor WASM Hosted Solution";
        myBatch1.ArtefactSetTemplateBatchDescription = @"Complete Blazor WASM hosted solution using CSLA, with all required projects";
        // Both flags are off, so this batch declares no need for a parent artefact or a data
        // structure before it runs.
        myBatch1.RequiresParent = false;
        myBatch1.RequiresDataStructure = false;
        myBatch1.Sequence = 1;
        // Members are attached to myBatch1 later, after the properties are defined. Only the root
        // solution member is added to the batch directly.
        myResult.Batches.Add(myBatch1);

        myProperty = new ArtefactSetTemplatePropertyDefinition();
        // Referenced by name from the {{SolutionName}} placeholders in member name overrides and
        // in the DatabaseName override further down, so renaming it means editing those strings
        // too.
        myProperty.PropertyName = "SolutionName";
        myProperty.PropertyFriendlyName = "Solution Name";
        myProperty.PropertyDescription = @"The name of the overall solution";
        myProperty.DefaultValueTemplate = @"";
        // Unlike SolutionFolder, this property carries no ValidationRulesXML.
        myProperty.EditorTypeCode = "TEXTBOX";
        myProperty.Sequence = 1;
        myResult.Properties.Add(myProperty);

        myProperty = new ArtefactSetTemplatePropertyDefinition();
        // Referenced by name from every OutputFolder override below, so renaming it means editing
        // those strings too.
        myProperty.PropertyName = "SolutionFolder";
        myProperty.PropertyFriendlyName = "Solution Folder";
        myProperty.PropertyDescription = @"The folder into which to place the solution";
        // A verbatim string, so the backslash is literal. With this default, the WASM project's
        // folder becomes C:\Temp\Demo\WASM.
        myProperty.DefaultValueTemplate = @"C:\Temp\Demo";
        // NoTrailingSlash matters because child folders are built as {{SolutionFolder}}\WASM and
        // the like. A value of C:\Temp\Demo\ would produce C:\Temp\Demo\\WASM.
        myProperty.ValidationRulesXML = @"<ValidationRules><Required /><NoTrailingSlash /></ValidationRules>";
        myProperty.EditorTypeCode = "TEXTBOX";
        // Sequences 1 and 2 set the order of the two properties, with SolutionName first.
        myProperty.Sequence = 2;
        myResult.Properties.Add(myProperty);

        // Batch member - Solution
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        // Root member: its numeric path 1_1 is the prefix that child codes extend, one segment per
        // nesting level.
        myBatchMember1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1";
        // The solution itself comes from the empty-solution artefact template. Its content is
        // supplied by the projects and files nested under it.
        myBatchMember1_1.ArtefactTemplateCode = "BI-SCRIB-SLN-EMPTY";
        // The solution is named exactly after the entered SolutionName; for example, Acme gives a
        // solution named Acme.
        myBatchMember1_1.ArtefactNameOverrideTemplate = @"{{SolutionName}}";
        // True here and on each of the seven project members; every folder and file member below
        // sets false.
        myBatchMember1_1.EditDuringCreation = true;
        // The only member added to the batch itself. Everything else reaches the batch through
        // this member's Members collection.
        myBatch1.Members.Add(myBatchMember1_1);
        {
            // Each override sits in its own brace block, so the same local name can be declared
            // again for each project.
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // The solution is placed directly in the entered folder, while each project override
            // appends its own subfolder to the same base.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}";
            myBatchMember1_1.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - .editorconfig
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_1";
        // A member-level file placed beside the projects, directly under the solution member
        // rather than inside any project.
        myBatchMember1_1_1.ArtefactTemplateCode = "BI-SCRIB-MISC-CSLA-v5_5-EDITORCONFIG";
        myBatchMember1_1_1.ArtefactNameOverrideTemplate = ".editorconfig";
        myBatchMember1_1_1.EditDuringCreation = false;
        myBatchMember1_1.Members.Add(myBatchMember1_1_1);

        // Batch member - WASM work
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2";
        // The client project. Its files and folders are nested under myBatchMember1_1_2 below.
        myBatchMember1_1_2.ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET3_1-CSLA-BLAZOR_WASM";
        // With SolutionName Acme this becomes Acme.WASM. The same {{SolutionName}}. prefix pattern
        // names every project in this method.
        myBatchMember1_1_2.ArtefactNameOverrideTemplate = "{{SolutionName}}.WASM";
        myBatchMember1_1_2.EditDuringCreation = true;
        myBatchMember1_1.Members.Add(myBatchMember1_1_2);
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // Gives C:\Temp\Demo\WASM with the default folder. Each project has its own subfolder,
            // so project files don't collide.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}\WASM";
            myBatchMember1_1_2.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - WASM Properties
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_1";
        // Every folder in this tree uses the same empty-folder template; only the name override
        // and the parent it is added to tell them apart.
        myBatchMember1_1_2_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        myBatchMember1_1_2_1.ArtefactNameOverrideTemplate = "Properties";
        myBatchMember1_1_2_1.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_1);

        // Batch member - WASM wwwroot
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_2";
        myBatchMember1_1_2_2.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Added to the WASM project, so it sits at the project root beside Properties and
        // Components.
        myBatchMember1_1_2_2.ArtefactNameOverrideTemplate = "wwwroot";
        myBatchMember1_1_2_2.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_2);

        // Batch member - wwwroot Index.html to wwwroot
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_2_1_1";
        myBatchMember1_1_2_2_1_1.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-INDEX_HTML";
        myBatchMember1_1_2_2_1_1.ArtefactNameOverrideTemplate = "Index.html";
        myBatchMember1_1_2_2_1_1.EditDuringCreation = false;
        myBatchMember1_1_2_2.Members.Add(myBatchMember1_1_2_2_1_1);

        // Batch member - WASM CSS
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_2_1";
        myBatchMember1_1_2_2_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Added to wwwroot, giving wwwroot\css. The three stylesheets and the bootstrap folder
        // below are attached to this member.
        myBatchMember1_1_2_2_1.ArtefactNameOverrideTemplate = "css";
        myBatchMember1_1_2_2_1.EditDuringCreation = false;
        myBatchMember1_1_2_2.Members.Add(myBatchMember1_1_2_2_1);

        // Batch member - wwwroot css app.css
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2_1_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_2_1_1";
        // Attached to the css folder, as are list.css and form.css. Each stylesheet uses a
        // different artefact template.
        myBatchMember1_1_2_2_1_1_1.ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-SITE_CSS";
        myBatchMember1_1_2_2_1_1_1.ArtefactNameOverrideTemplate = "app.css";
        myBatchMember1_1_2_2_1_1_1.EditDuringCreation = false;
        myBatchMember1_1_2_2_1.Members.Add(myBatchMember1_1_2_2_1_1_1);

        // Batch member - wwwroot css list.css
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2_1_1_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2_1_1_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_2_1_2";
        myBatchMember1_1_2_2_1_1_2.ArtefactTemplateCode = "BI-SCRIB-CSS-LIST_CSS";
        myBatchMember1_1_2_2_1_1_2.ArtefactNameOverrideTemplate = "list.css";
        myBatchMember1_1_2_2_1_1_2.EditDuringCreation = false;
        myBatchMember1_1_2_2_1.Members.Add(myBatchMember1_1_2_2_1_1_2);

        // Batch member - wwwroot css form.css
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2_1_1_3 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2_1_1_3.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_2_1_3";
        myBatchMember1_1_2_2_1_1_3.ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-FORM_CSS";
        myBatchMember1_1_2_2_1_1_3.ArtefactNameOverrideTemplate = "form.css";
        myBatchMember1_1_2_2_1_1_3.EditDuringCreation = false;
        myBatchMember1_1_2_2_1.Members.Add(myBatchMember1_1_2_2_1_1_3);

        // Batch member - wwwroot bootstrap
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2_1_2_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2_1_2_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_3_1_1";
        myBatchMember1_1_2_2_1_2_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Added to the css member rather than wwwroot, so the folder ends up at
        // wwwroot\css\bootstrap.
        myBatchMember1_1_2_2_1_2_1.ArtefactNameOverrideTemplate = "bootstrap";
        myBatchMember1_1_2_2_1_2_1.EditDuringCreation = false;
        myBatchMember1_1_2_2_1.Members.Add(myBatchMember1_1_2_2_1_2_1);

        // Batch member - css bootstrap bootstrap.min.css
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_2_1_2_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_2_1_2_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_3_1_1_1";
        myBatchMember1_1_2_2_1_2_1_1.ArtefactTemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN";
        // Attached to the bootstrap folder, giving wwwroot\css\bootstrap\bootstrap.min.css.
        myBatchMember1_1_2_2_1_2_1_1.ArtefactNameOverrideTemplate = "bootstrap.min.css";
        myBatchMember1_1_2_2_1_2_1_1.EditDuringCreation = false;
        myBatchMember1_1_2_2_1_2_1.Members.Add(myBatchMember1_1_2_2_1_2_1_1);

        // Batch member - WASM Components
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_3 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_3.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_4";
        myBatchMember1_1_2_3.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // A direct child of the WASM project. It holds Index.razor and the Shared folder with the
        // layout and navigation components.
        myBatchMember1_1_2_3.ArtefactNameOverrideTemplate = "Components";
        myBatchMember1_1_2_3.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_3);

        // Batch member - Components Index.razor
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_4_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_4_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_4_1";
        // Index.razor starts from the generic empty-razor template rather than a project-specific
        // one.
        myBatchMember1_1_2_4_1.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR";
        myBatchMember1_1_2_4_1.ArtefactNameOverrideTemplate = "Index.razor";
        myBatchMember1_1_2_4_1.EditDuringCreation = false;
        myBatchMember1_1_2_3.Members.Add(myBatchMember1_1_2_4_1);

        // Batch member - Components/Shared
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_4_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_4_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_4_1_1";
        myBatchMember1_1_2_4_2.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Nested in Components. A separate Server\Pages\Shared folder with the same name is
        // defined later under a different parent.
        myBatchMember1_1_2_4_2.ArtefactNameOverrideTemplate = "Shared";
        myBatchMember1_1_2_4_2.EditDuringCreation = false;
        myBatchMember1_1_2_3.Members.Add(myBatchMember1_1_2_4_2);

        // Batch member - Components/Shared/MainLayout.razor
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_4_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_4_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_4_1_1_1";
        myBatchMember1_1_2_4_1_1.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-LAYOUT_RAZOR";
        // Both MainLayout.razor and NavMenu.razor are attached to Components\Shared.
        myBatchMember1_1_2_4_1_1.ArtefactNameOverrideTemplate = "MainLayout.razor";
        myBatchMember1_1_2_4_1_1.EditDuringCreation = false;
        myBatchMember1_1_2_4_2.Members.Add(myBatchMember1_1_2_4_1_1);

        // Batch member - Components/Shared/NavMenu.razor
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_4_1_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_4_1_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_4_1_1_2";
        myBatchMember1_1_2_4_1_2.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NAVMENU_RAZOR";
        myBatchMember1_1_2_4_1_2.ArtefactNameOverrideTemplate = "NavMenu.razor";
        myBatchMember1_1_2_4_1_2.EditDuringCreation = false;
        myBatchMember1_1_2_4_2.Members.Add(myBatchMember1_1_2_4_1_2);

        // Batch member - _Imports.razor
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_6 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_6.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_6";
        myBatchMember1_1_2_6.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-CSLA-IMPORTS_RAZOR";
        // Placed at the WASM project root, since it is added to myBatchMember1_1_2 directly.
        myBatchMember1_1_2_6.ArtefactNameOverrideTemplate = "_Imports.razor";
        myBatchMember1_1_2_6.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_6);

        // Batch member - App.razor
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_7 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_7.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_7";
        myBatchMember1_1_2_7.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-APP_RAZOR";
        // Also at the WASM project root, beside _Imports.razor.
        myBatchMember1_1_2_7.ArtefactNameOverrideTemplate = "App.razor";
        myBatchMember1_1_2_7.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_7);

        // Batch member - Program.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_10 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_10.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_10";
        myBatchMember1_1_2_10.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-CSLA-PROGRAM";
        // Given without an extension, while the razor, html, css and json members include one.
        // Every code-class member in this method follows the no-extension form.
        myBatchMember1_1_2_10.ArtefactNameOverrideTemplate = "Program";
        myBatchMember1_1_2_10.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_10);

        // Batch member - FakeApplicationContextManager.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_11 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_11.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_11";
        myBatchMember1_1_2_11.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_APP_CONTEXT_MGR";
        // FakeApplicationContextManager and FakeAuthenticationStateProvider both go into the WASM
        // project root, each from its own template.
        myBatchMember1_1_2_11.ArtefactNameOverrideTemplate = "FakeApplicationContextManager";
        myBatchMember1_1_2_11.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_11);

        // Batch member - FakeAuthenticationStateProvider.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_2_12 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_2_12.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_2_12";
        myBatchMember1_1_2_12.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_AUTH_STATE_PROVIDER";
        myBatchMember1_1_2_12.ArtefactNameOverrideTemplate = "FakeAuthenticationStateProvider";
        myBatchMember1_1_2_12.EditDuringCreation = false;
        myBatchMember1_1_2.Members.Add(myBatchMember1_1_2_12);

        // Batch member - Server
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3";
        // The host project. Its output folder and every file below are nested under
        // myBatchMember1_1_3.
        myBatchMember1_1_3.ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET3_1-CSLA-BLAZOR_WASM_HOST";
        // With SolutionName Acme this becomes Acme.Server.
        myBatchMember1_1_3.ArtefactNameOverrideTemplate = "{{SolutionName}}.Server";
        myBatchMember1_1_3.EditDuringCreation = true;
        myBatchMember1_1.Members.Add(myBatchMember1_1_3);
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // Gives C:\Temp\Demo\Server with the default folder.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}\Server";
            myBatchMember1_1_3.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - Server Properties
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_1";
        myBatchMember1_1_3_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Same name as the WASM Properties folder, but a different parent, so the two don't clash.
        myBatchMember1_1_3_1.ArtefactNameOverrideTemplate = "Properties";
        myBatchMember1_1_3_1.EditDuringCreation = false;
        myBatchMember1_1_3.Members.Add(myBatchMember1_1_3_1);

        // Batch member - Server/Properties/launchSettings.json
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_1_1";
        myBatchMember1_1_3_1_1.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-HOST-LAUNCHSETTINGS_JSON";
        // Attached to Server\Properties, giving Server\Properties\launchSettings.json.
        myBatchMember1_1_3_1_1.ArtefactNameOverrideTemplate = "launchSettings.json";
        myBatchMember1_1_3_1_1.EditDuringCreation = false;
        myBatchMember1_1_3_1.Members.Add(myBatchMember1_1_3_1_1);

        // Batch member - Server/Controllers
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_2";
        myBatchMember1_1_3_2.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Holds the single controller defined next.
        myBatchMember1_1_3_2.ArtefactNameOverrideTemplate = "Controllers";
        myBatchMember1_1_3_2.EditDuringCreation = false;
        myBatchMember1_1_3.Members.Add(myBatchMember1_1_3_2);

        // Batch member - Controllers/DataPortalTextController
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_2_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_2_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_2_1";
        myBatchMember1_1_3_2_1.ArtefactTemplateCode = "BI-SCRIB-CSHARP-API-CSLA-DATA_PORTAL_TEXT_CONTROLLER";
        // Attached to Controllers. Like other code members, the name carries no extension.
        myBatchMember1_1_3_2_1.ArtefactNameOverrideTemplate = "DataPortalTextController";
        myBatchMember1_1_3_2_1.EditDuringCreation = false;
        myBatchMember1_1_3_2.Members.Add(myBatchMember1_1_3_2_1);

        // Batch member - Server/Pages
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_3 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_3.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_3";
        myBatchMember1_1_3_3.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Holds Error.cshtml and a Shared subfolder with the layout page.
        myBatchMember1_1_3_3.ArtefactNameOverrideTemplate = "Pages";
        myBatchMember1_1_3_3.EditDuringCreation = false;
        myBatchMember1_1_3.Members.Add(myBatchMember1_1_3_3);

        // Batch member - Pages/Error.cshtml
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_3_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_3_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_3_1";
        myBatchMember1_1_3_3_1.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-HOST-ERROR_CSHTML";
        myBatchMember1_1_3_3_1.ArtefactNameOverrideTemplate = "Error.cshtml";
        myBatchMember1_1_3_3_1.EditDuringCreation = false;
        // Attached directly to Pages, alongside Pages\Shared.
        myBatchMember1_1_3_3.Members.Add(myBatchMember1_1_3_3_1);

        // Batch member - Pages/Shared
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_3_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_3_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_3_1_1";
        myBatchMember1_1_3_3_1_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        myBatchMember1_1_3_3_1_1.ArtefactNameOverrideTemplate = "Shared";
        myBatchMember1_1_3_3_1_1.EditDuringCreation = false;
        // Nested in Pages, giving Server\Pages\Shared, which holds _Layout.cshtml.
        myBatchMember1_1_3_3.Members.Add(myBatchMember1_1_3_3_1_1);

        // Batch member - Pages/Shared/_Layout.cshtml
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_3_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_3_1_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_3_1_1_1";
        myBatchMember1_1_3_3_1_1_1.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-HOST-LAYOUT_CSHTML";
        myBatchMember1_1_3_3_1_1_1.ArtefactNameOverrideTemplate = "_Layout.cshtml";
        myBatchMember1_1_3_3_1_1_1.EditDuringCreation = false;
        myBatchMember1_1_3_3_1_1.Members.Add(myBatchMember1_1_3_3_1_1_1);

        // Batch member - Server/appsettings.json
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_8 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_8.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_8";
        myBatchMember1_1_3_8.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_JSON";
        // Both appsettings files sit at the Server project root, each with its own template.
        myBatchMember1_1_3_8.ArtefactNameOverrideTemplate = "appsettings.json";
        myBatchMember1_1_3_8.EditDuringCreation = false;
        myBatchMember1_1_3.Members.Add(myBatchMember1_1_3_8);

        // Batch member - Server/appsettings.development.json
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_9 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_9.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_9";
        myBatchMember1_1_3_9.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_DEV_JSON";
        myBatchMember1_1_3_9.ArtefactNameOverrideTemplate = "appsettings.development.json";
        myBatchMember1_1_3_9.EditDuringCreation = false;
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            // The only override in this method that targets something other than OutputFolder.
            // With SolutionName Acme, DatabaseName defaults to Acme.
            myBatchMemberPropertyOverride.PropertyName = "DatabaseName";
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionName}}";
            myBatchMember1_1_3_9.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }
        // Here the member is attached to Server after its override is set, the reverse of the
        // order used for the project members.
        myBatchMember1_1_3.Members.Add(myBatchMember1_1_3_9);

        // Batch member - Server/Program.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_10 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_10.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_10";
        myBatchMember1_1_3_10.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-PROGRAM";
        // Same name as the WASM project's Program member, but attached to the Server project, so
        // each project gets its own.
        myBatchMember1_1_3_10.ArtefactNameOverrideTemplate = "Program";
        myBatchMember1_1_3_10.EditDuringCreation = false;
        myBatchMember1_1_3.Members.Add(myBatchMember1_1_3_10);

        // Batch member - Server/Startup.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_3_11 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_3_11.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_3_11";
        myBatchMember1_1_3_11.ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-HOST-CSLA-STARTUP";
        // A Startup member also appears in the Tests project, each from a different template.
        myBatchMember1_1_3_11.ArtefactNameOverrideTemplate = "Startup";
        myBatchMember1_1_3_11.EditDuringCreation = false;
        myBatchMember1_1_3.Members.Add(myBatchMember1_1_3_11);

        // Batch member - UIControl
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_4 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_4.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_4";
        // The UI orchestration class library, built from a netstandard2 class-library template.
        myBatchMember1_1_4.ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-UIORCH-CLASS_LIBRARY_NETSTD2";
        // With SolutionName Acme this becomes Acme.UIControl, which the test project name below
        // extends.
        myBatchMember1_1_4.ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl";
        myBatchMember1_1_4.EditDuringCreation = true;
        myBatchMember1_1.Members.Add(myBatchMember1_1_4);
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // Gives C:\Temp\Demo\UIControl with the default folder.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}\UIControl";
            myBatchMember1_1_4.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - UIControl Navigation
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_4_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_4_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_4_1";
        myBatchMember1_1_4_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Holds the INavigator interface and the Navigator class, each from its own template.
        myBatchMember1_1_4_1.ArtefactNameOverrideTemplate = "Navigation";
        myBatchMember1_1_4_1.EditDuringCreation = false;
        myBatchMember1_1_4.Members.Add(myBatchMember1_1_4_1);

        // Batch member - Navigation/INavigator
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_4_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_4_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_4_1_1";
        myBatchMember1_1_4_1_1.ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-INAVIGATOR";
        myBatchMember1_1_4_1_1.ArtefactNameOverrideTemplate = "INavigator";
        myBatchMember1_1_4_1_1.EditDuringCreation = false;
        myBatchMember1_1_4_1.Members.Add(myBatchMember1_1_4_1_1);

        // Batch member - Navigation/Navigator
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_4_1_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_4_1_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_4_1_2";
        myBatchMember1_1_4_1_2.ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-NAVIGATOR";
        myBatchMember1_1_4_1_2.ArtefactNameOverrideTemplate = "Navigator";
        myBatchMember1_1_4_1_2.EditDuringCreation = false;
        myBatchMember1_1_4_1.Members.Add(myBatchMember1_1_4_1_2);

        // Batch member - ServiceCollectionExtensions.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_4_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_4_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_4_2";
        myBatchMember1_1_4_2.ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-DI_REGISTRATIONS";
        // ServiceCollectionExtensions and Routes sit at the UIControl project root, outside
        // Navigation.
        myBatchMember1_1_4_2.ArtefactNameOverrideTemplate = "ServiceCollectionExtensions";
        myBatchMember1_1_4_2.EditDuringCreation = false;
        myBatchMember1_1_4.Members.Add(myBatchMember1_1_4_2);

        // Batch member - Routes.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_4_3 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_4_3.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_4_3";
        myBatchMember1_1_4_3.ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-ROUTES";
        myBatchMember1_1_4_3.ArtefactNameOverrideTemplate = "Routes";
        myBatchMember1_1_4_3.EditDuringCreation = false;
        myBatchMember1_1_4.Members.Add(myBatchMember1_1_4_3);

        // Batch member - Objects
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_5 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_5.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_5";
        // The business object library, from the v5_5 class-library template.
        myBatchMember1_1_5.ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v5_5-CLASS_LIBRARY_NETSTD2";
        myBatchMember1_1_5.ArtefactNameOverrideTemplate = "{{SolutionName}}.Objects";
        myBatchMember1_1_5.EditDuringCreation = true;
        myBatchMember1_1.Members.Add(myBatchMember1_1_5);
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // Gives C:\Temp\Demo\Objects with the default folder.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}\Objects";
            myBatchMember1_1_5.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - Objects DataContracts
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_5_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_5_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_5_1";
        myBatchMember1_1_5_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // The Objects project's only child: an empty DataContracts folder with no files under it.
        myBatchMember1_1_5_1.ArtefactNameOverrideTemplate = "DataContracts";
        myBatchMember1_1_5_1.EditDuringCreation = false;
        myBatchMember1_1_5.Members.Add(myBatchMember1_1_5_1);

        // Batch member - DataAccess
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_6.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_6";
        // Data access library. Its seven children are all added directly to this project, with no
        // subfolders.
        myBatchMember1_1_6.ArtefactTemplateCode = "BI-SCRIB-PROJ-CSLA-DATA_ACCESS_LIB_NETSTD2";
        myBatchMember1_1_6.ArtefactNameOverrideTemplate = "{{SolutionName}}.DataAccess";
        myBatchMember1_1_6.EditDuringCreation = true;
        myBatchMember1_1.Members.Add(myBatchMember1_1_6);
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // Gives C:\Temp\Demo\DataAccess with the default folder.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}\DataAccess";
            myBatchMember1_1_6.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - DataAccess DI extensions
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_6_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_6_1";
        // The DI registration member for this project, separate from the UIControl registration
        // template.
        myBatchMember1_1_6_1.ArtefactTemplateCode = "BI-SCRIB-CSHARP-DATA_ACCESS-DI_REGISTRATIONS";
        myBatchMember1_1_6_1.ArtefactNameOverrideTemplate = "";
        myBatchMember1_1_6_1.EditDuringCreation = false;
        myBatchMember1_1_6.Members.Add(myBatchMember1_1_6_1);

        // Batch member - ConcurrencyException.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6_2 = new ArtefactSetTemplateBatchMemberDefinition();
        // From here on, member codes for this project's children use the prefix
        // BI-SCRIB-PROJ-DATA_ACCESS_ rather than the set code, so searching on the set code alone
        // misses them.
        myBatchMember1_1_6_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_6_2";
        // One exception template is reused for four members; only the name override differs
        // (ConcurrencyException, IncorrectRowCountException, UnknownReturnValueException,
        // UnknownDatabaseException).
        myBatchMember1_1_6_2.ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION";
        myBatchMember1_1_6_2.ArtefactNameOverrideTemplate = "ConcurrencyException";
        myBatchMember1_1_6_2.EditDuringCreation = false;
        myBatchMember1_1_6.Members.Add(myBatchMember1_1_6_2);

        // Batch member - IncorrectRowCountException.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6_3 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_6_3.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_6_3";
        myBatchMember1_1_6_3.ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION";
        myBatchMember1_1_6_3.ArtefactNameOverrideTemplate = "IncorrectRowCountException";
        myBatchMember1_1_6_3.EditDuringCreation = false;
        myBatchMember1_1_6.Members.Add(myBatchMember1_1_6_3);

        // Batch member - UnknownReturnValueException.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6_4 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_6_4.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_6_4";
        myBatchMember1_1_6_4.ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION";
        myBatchMember1_1_6_4.ArtefactNameOverrideTemplate = "UnknownReturnValueException";
        myBatchMember1_1_6_4.EditDuringCreation = false;
        myBatchMember1_1_6.Members.Add(myBatchMember1_1_6_4);

        // Batch member - UnknownDatabaseException.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6_5 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_6_5.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_6_5";
        myBatchMember1_1_6_5.ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION";
        myBatchMember1_1_6_5.ArtefactNameOverrideTemplate = "UnknownDatabaseException";
        myBatchMember1_1_6_5.EditDuringCreation = false;
        myBatchMember1_1_6.Members.Add(myBatchMember1_1_6_5);

        // Batch member - TransactionScopeFactory.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6_6 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_6_6.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_6_6";
        // The transaction scope factory and connection manager each come from a dedicated
        // template.
        myBatchMember1_1_6_6.ArtefactTemplateCode = "BI-SCRIB-CSHARP-TRANS_SCOPE_FACTORY";
        myBatchMember1_1_6_6.ArtefactNameOverrideTemplate = "";
        myBatchMember1_1_6_6.EditDuringCreation = false;
        myBatchMember1_1_6.Members.Add(myBatchMember1_1_6_6);

        // Batch member - ConnectionManager.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_6_7 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_6_7.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_6_7";
        myBatchMember1_1_6_7.ArtefactTemplateCode = "BI-SCRIB-CSHARP-CONNECTION_MANAGER";
        myBatchMember1_1_6_7.ArtefactNameOverrideTemplate = "";
        myBatchMember1_1_6_7.EditDuringCreation = false;
        myBatchMember1_1_6.Members.Add(myBatchMember1_1_6_7);

        // Batch member - DataStorage
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_7 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_7.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_7";
        // The database project, from a T-SQL database-project template.
        myBatchMember1_1_7.ArtefactTemplateCode = "BI-SCRIB-PROJ-T_SQL-DATABASE_PROJECT";
        myBatchMember1_1_7.ArtefactNameOverrideTemplate = "{{SolutionName}}.DataStorage";
        myBatchMember1_1_7.EditDuringCreation = true;
        myBatchMember1_1.Members.Add(myBatchMember1_1_7);
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // Gives C:\Temp\Demo\DataStorage with the default folder.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}\DataStorage";
            myBatchMember1_1_7.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - DataStorage/dbo
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_7_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_7_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_7_1";
        myBatchMember1_1_7_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Holds the Stored Procedures and Tables folders, both left empty here.
        myBatchMember1_1_7_1.ArtefactNameOverrideTemplate = "dbo";
        myBatchMember1_1_7_1.EditDuringCreation = false;
        myBatchMember1_1_7.Members.Add(myBatchMember1_1_7_1);

        // Batch member - dbo/Stored Procedures
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_7_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_7_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_7_1_1";
        myBatchMember1_1_7_1_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // The folder name contains a space, passed as-is in the name override.
        myBatchMember1_1_7_1_1.ArtefactNameOverrideTemplate = "Stored Procedures";
        myBatchMember1_1_7_1_1.EditDuringCreation = false;
        myBatchMember1_1_7_1.Members.Add(myBatchMember1_1_7_1_1);

        // Batch member - dbo/Tables
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_7_1_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_7_1_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_7_1_2";
        myBatchMember1_1_7_1_2.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        myBatchMember1_1_7_1_2.ArtefactNameOverrideTemplate = "Tables";
        myBatchMember1_1_7_1_2.EditDuringCreation = false;
        myBatchMember1_1_7_1.Members.Add(myBatchMember1_1_7_1_2);

        // Batch member - DataStorage Properties
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_7_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_7_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_7_2";
        myBatchMember1_1_7_2.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // A Properties folder directly under DataStorage, with no files.
        myBatchMember1_1_7_2.ArtefactNameOverrideTemplate = "Properties";
        myBatchMember1_1_7_2.EditDuringCreation = false;
        myBatchMember1_1_7.Members.Add(myBatchMember1_1_7_2);

        // Batch member - DataStorage/Security
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_7_3 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_7_3.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_7_3";
        myBatchMember1_1_7_3.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Holds the UIRights member, the only non-folder item in DataStorage.
        myBatchMember1_1_7_3.ArtefactNameOverrideTemplate = "Security";
        myBatchMember1_1_7_3.EditDuringCreation = false;
        myBatchMember1_1_7.Members.Add(myBatchMember1_1_7_3);

        // Batch member - Security/UIRights
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_7_3_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_7_3_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_7_4";
        // Built from the database-role template and named UIRights, placed under Security.
        myBatchMember1_1_7_3_1.ArtefactTemplateCode = "BI-SCRIB-TSQL-DATABASE-ROLE";
        myBatchMember1_1_7_3_1.ArtefactNameOverrideTemplate = "UIRights";
        myBatchMember1_1_7_3_1.EditDuringCreation = false;
        myBatchMember1_1_7_3.Members.Add(myBatchMember1_1_7_3_1);

        // Batch member - Tests
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_8 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_8.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_8";
        // A test project from an MSTest template. With SolutionName Acme it is named
        // Acme.UIControl.UnitTests.
        myBatchMember1_1_8.ArtefactTemplateCode = "BI-SCRIB-PROJ-TESTS-MSTEST_CSLA_NETCORE31";
        myBatchMember1_1_8.ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl.UnitTests";
        myBatchMember1_1_8.EditDuringCreation = true;
        myBatchMember1_1.Members.Add(myBatchMember1_1_8);
        {
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition myBatchMemberPropertyOverride = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition();
            myBatchMemberPropertyOverride.PropertyName = "OutputFolder";
            // Nested two levels below the base, giving C:\Temp\Demo\Tests\UIControl with the
            // default folder.
            myBatchMemberPropertyOverride.DefaultValueTemplate = @"{{SolutionFolder}}\Tests\UIControl";
            myBatchMember1_1_8.PropertyOverrides.Add(myBatchMemberPropertyOverride);
        }

        // Batch member - Tests Fakes
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_8_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_8_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_8_1";
        myBatchMember1_1_8_1.ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY";
        // Holds FakeNavigator, alongside the INavigator and Navigator members generated in
        // UIControl.
        myBatchMember1_1_8_1.ArtefactNameOverrideTemplate = "Fakes";
        myBatchMember1_1_8_1.EditDuringCreation = false;
        myBatchMember1_1_8.Members.Add(myBatchMember1_1_8_1);

        // Batch member - Fakes/FakeNavigator
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_8_1_1 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_8_1_1.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_8_1_1";
        myBatchMember1_1_8_1_1.ArtefactTemplateCode = "BI-SCRIB-TESTS-MSTEST-UIORCHESTRATION-FAKE_NAVIGATOR";
        myBatchMember1_1_8_1_1.ArtefactNameOverrideTemplate = "FakeNavigator";
        myBatchMember1_1_8_1_1.EditDuringCreation = false;
        myBatchMember1_1_8_1.Members.Add(myBatchMember1_1_8_1_1);

        // Batch member - Tests Startup.cs
        ArtefactSetTemplateBatchMemberDefinition myBatchMember1_1_8_2 = new ArtefactSetTemplateBatchMemberDefinition();
        myBatchMember1_1_8_2.ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_8_2";
        // Uses the v5_5 test Startup template, distinct from the Server project's Startup
        // template.
        myBatchMember1_1_8_2.ArtefactTemplateCode = "BI-SCRIB-TESTS-MSTEST-CSLA-v5_5-STARTUP";
        myBatchMember1_1_8_2.ArtefactNameOverrideTemplate = "Startup";
        myBatchMember1_1_8_2.EditDuringCreation = false;
        myBatchMember1_1_8.Members.Add(myBatchMember1_1_8_2);

        // Returns the root definition; the whole member tree hangs off myResult.Batches through
        // the solution member.
        return myResult;
    }
}
