/*
 * Builds the fixed definition of a hosted Blazor WebAssembly solution template that uses CSLA: a
 * definition record, two user-entered properties (SolutionName and SolutionFolder), and one batch
 * whose members form a tree. The root member is an empty solution. Under it sit seven project
 * members: WASM UI, Server host, UIControl, Objects, DataAccess, DataStorage and UIControl unit
 * tests, each with its own folders and files. Project names and output folders are written as
 * {{SolutionName}} and {{SolutionFolder}} placeholders, which match the two property names. The
 * tree's shape depends only on which local variable each member is added to at the moment it is
 * added, so reordering statements can move members to a different parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA.v6_0
{
  // ArtefactSetTemplateDefinitionFactory - 2 (v6_0) - Blazor WASM Hosted

  internal class BlazorWASM : IArtefactSetTemplateDefinitionFactory
  {
    /// <summary>
    /// Builds and returns a new definition on every call. It takes no input and keeps no state, so
    /// the result depends only on the literals below.
    /// </summary>
    public ArtefactSetTemplateDefinition GetDefinition()
    {
      // The batch code below repeats this template code with a _1 suffix, but as a separate
      // literal, so renaming one does not rename the other.
      ArtefactSetTemplateDefinition definition = new ArtefactSetTemplateDefinition
      {
        ArtefactSetTemplateCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_WASM",
        ArtefactSetTemplateName = "Blazor WASM Hosted Solution using CSLA",
        ArtefactSetTemplateDescription = "A Blazor WASM hosted solution, using CSLA",
        ArtefactSetTemplateCategoryCode = "SOLUTIONS-CSLA-v6_0",
        Sequence = 2
      };
      // Reused for both property definitions. Each assignment creates a new definition, and the
      // one already added to Properties stays in the list.
      ArtefactSetTemplatePropertyDefinition property;

      // This is the only batch in the definition, and it holds the whole member tree. Most member
      // codes are built by appending suffixes to this code. For example, the solution member gets
      // BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_WASM_1_1 and the WASM project gets
      // BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_WASM_1_1_2. Both Requires flags are false, so the batch is
      // declared as needing neither a parent nor a data structure.
      var batch = new ArtefactSetTemplateBatchDefinition
      {
        ArtefactSetTemplateBatchCode = "BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_WASM_1",
        ArtefactSetTemplateBatchName = "Blazor WASM Hosted Solution",
        ArtefactSetTemplateBatchDescription = "Complete Blazor WASM hosted solution using CSLA, with all required projects",
        RequiresParent = false,
        RequiresDataStructure = false,
        Sequence = 1
      };
      definition.Batches.Add(batch);

      // SolutionName is referenced as {{SolutionName}} in the solution's name, in every project
      // name prefix (such as {{SolutionName}}.WASM), and in the DatabaseName default of the
      // development settings file. Renaming PropertyName would leave those placeholders pointing
      // at nothing.
      property = new ArtefactSetTemplatePropertyDefinition
      {
        PropertyName = "SolutionName",
        PropertyFriendlyName = "Solution Name",
        PropertyDescription = "The name of the overall solution",
        DefaultValueTemplate = "",
        EditorTypeCode = "TEXTBOX",
        Sequence = 1
      };
      definition.Properties.Add(property);


      // Every OutputFolder override below appends a backslash and a subfolder to
      // {{SolutionFolder}}. With the default C:\Temp\Demo, the WASM project resolves to
      // C:\Temp\Demo\WASM. A value ending in a slash would put two separators before WASM, which
      // is the case the NoTrailingSlash rule rejects; Required rejects an empty value.
      property = new ArtefactSetTemplatePropertyDefinition
      {
        PropertyName = "SolutionFolder",
        PropertyFriendlyName = "Solution Folder",
        PropertyDescription = "The folder into which to place the solution",
        DefaultValueTemplate = @"C:\Temp\Demo",
        ValidationRulesXML = "<ValidationRules><Required /><NoTrailingSlash /></ValidationRules>",
        EditorTypeCode = "TEXTBOX",
        Sequence = 2
      };
      definition.Properties.Add(property);

      // These locals are reassigned many times. A member's parent is whichever definition's
      // Members list it is added to at that moment, not the variable's name. For example,
      // memberFolder holds Properties, then css, then Shared, and so on.
      ArtefactSetTemplateBatchMemberDefinition member;
      ArtefactSetTemplateBatchMemberDefinition memberFolder;
      ArtefactSetTemplateBatchMemberDefinition memberFile;

      // Despite its name, this variable holds each project in turn after the WASM project: Server,
      // UIControl, Objects, DataAccess, DataStorage and the unit test project. The variable member
      // keeps pointing at the solution root, so each project is added as a direct child of the
      // solution.
      ArtefactSetTemplateBatchMemberDefinition memberSvcCore;

      // Root of the tree: an empty solution named after the SolutionName property. Only this
      // member and the seven project members set EditDuringCreation to true; every folder and file
      // member sets it to false.
      member = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = batch.ArtefactSetTemplateBatchCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-SLN-EMPTY",
        ArtefactNameOverrideTemplate = "{{SolutionName}}",
        EditDuringCreation = true
      };
      batch.Members.Add(member);

      // Sets the solution's OutputFolder default to the SolutionFolder value itself; each project
      // then overrides its own OutputFolder with a subfolder of it.
      member.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}"
      });

      // WASM client project. Its code extends the root code with _2, and it is attached under the
      // solution member.
      var memberUI = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET6-CSLA-BLAZOR_WASM",
        ArtefactNameOverrideTemplate = "{{SolutionName}}.WASM",
        EditDuringCreation = true
      };
      member.Members.Add(memberUI);

      // Sends the WASM project to a WASM subfolder, e.g. C:\Temp\Demo\WASM. The other projects
      // follow the same pattern with Server, UIControl, Objects, DataAccess, DataStorage and
      // Tests\UIControl.
      memberUI.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}\\WASM"
      });

      // Empty Properties folder at the WASM project root; nothing is attached to it.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Properties",
        EditDuringCreation = false
      };
      memberUI.Members.Add(memberFolder);

      // Kept in its own variable because memberFolder is reassigned to the css folder while
      // wwwroot still needs children (Index.html and css).
      var wwwRootMember = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "wwwroot",
        EditDuringCreation = false
      };
      memberUI.Members.Add(wwwRootMember);

      // Attached directly under wwwroot even though its code adds two levels (_1_1) to the wwwroot
      // code.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = wwwRootMember.ArtefactSetTemplateBatchMemberCode + "_1_1",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-INDEX_HTML",
        ArtefactNameOverrideTemplate = "Index.html",
        EditDuringCreation = false
      };
      wwwRootMember.Members.Add(memberFile);

      // The css folder under wwwroot. The three stylesheets and the bootstrap folder that follow
      // attach to it because they are added through memberFolder while it holds this folder.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = wwwRootMember.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "css",
        EditDuringCreation = false
      };
      wwwRootMember.Members.Add(memberFolder);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = wwwRootMember.ArtefactSetTemplateBatchMemberCode + "_1_1",
        ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-NET6-SITE_CSS",
        ArtefactNameOverrideTemplate = "app.css",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = wwwRootMember.ArtefactSetTemplateBatchMemberCode + "_1_2",
        ArtefactTemplateCode = "BI-SCRIB-CSS-LIST_CSS",
        ArtefactNameOverrideTemplate = "list.css",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = wwwRootMember.ArtefactSetTemplateBatchMemberCode + "_1_3",
        ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-FORM_CSS",
        ArtefactNameOverrideTemplate = "form.css",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      // Added to memberFolder, which still holds the css folder, so the path is
      // wwwroot/css/bootstrap. Its code, however, is built from the WASM project code:
      // BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_WASM_1_1_2_3_1_1.
      var bootstrapFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_3_1_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "bootstrap",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(bootstrapFolder);

      // The only file in the bootstrap folder. Its code extends the bootstrap folder's code with
      // _1.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = bootstrapFolder.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN",
        ArtefactNameOverrideTemplate = "bootstrap.min.css",
        EditDuringCreation = false
      };
      bootstrapFolder.Members.Add(memberFile);

      // Components folder at the WASM project root. It is held in its own variable because
      // memberFolder is reassigned to Shared, and Index.razor and Shared must both attach here.
      var memberComponentRoot = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_4",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Components",
        EditDuringCreation = false
      };
      memberUI.Members.Add(memberComponentRoot);

      // Index.razor sits directly in Components and comes from an empty-razor template, unlike the
      // layout files in Shared.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberComponentRoot.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR",
        ArtefactNameOverrideTemplate = "Index.razor",
        EditDuringCreation = false
      };
      memberComponentRoot.Members.Add(memberFile);

      // Shared is nested inside Components. The four layout and navigation files below attach to
      // it through memberFolder, with codes _1 to _4 appended to Shared's code.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberComponentRoot.ArtefactSetTemplateBatchMemberCode + "_1_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Shared",
        EditDuringCreation = false
      };
      memberComponentRoot.Members.Add(memberFolder);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-MAIN_LAYOUT_RAZOR",
        ArtefactNameOverrideTemplate = "MainLayout.razor",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-MAIN_LAYOUT_RAZOR_CSS",
        ArtefactNameOverrideTemplate = "MainLayout.razor.css",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_3",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-NAVMENU_RAZOR",
        ArtefactNameOverrideTemplate = "NavMenu.razor",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_4",
        ArtefactTemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-NAV_MENU_RAZOR_CSS",
        ArtefactNameOverrideTemplate = "NavMenu.razor.css",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      // These four files sit at the WASM project root, added straight to memberUI, so their
      // placement does not depend on memberFolder.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_6",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-CSLA-IMPORTS_RAZOR",
        ArtefactNameOverrideTemplate = "_Imports.razor",
        EditDuringCreation = false
      };
      memberUI.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_7",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-APP_RAZOR",
        ArtefactNameOverrideTemplate = "App.razor",
        EditDuringCreation = false
      };
      memberUI.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_10",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-CSLA-PROGRAM",
        ArtefactNameOverrideTemplate = "Program",
        EditDuringCreation = false
      };
      memberUI.Members.Add(memberFile);

      // Uses the same template code as the Server project's FakeClaimsPrincipalSubsystem member,
      // so both projects are generated from one template.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberUI.ArtefactSetTemplateBatchMemberCode + "_11",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-CSLA-FAKE_CLAIMS_PRINCIPAL_SUBSYSTEM",
        ArtefactNameOverrideTemplate = "FakeClaimsPrincipalSubsystem",
        EditDuringCreation = false
      };
      memberUI.Members.Add(memberFile);

      // Server host project, the first project held in memberSvcCore. It is named
      // {{SolutionName}}.Server and written to the Server subfolder.
      memberSvcCore = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode + "_3",
        ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET6-CSLA-BLAZOR_WASM_HOST",
        ArtefactNameOverrideTemplate = "{{SolutionName}}.Server",
        EditDuringCreation = true
      };
      member.Members.Add(memberSvcCore);

      memberSvcCore.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}\\Server"
      });


      // Properties folder of the Server project. Its only child is launchSettings.json.
      var propsFolderMember = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Properties",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(propsFolderMember);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = propsFolderMember.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-HOST-LAUNCHSETTINGS_JSON",
        ArtefactNameOverrideTemplate = "launchSettings.json",
        EditDuringCreation = false
      };
      propsFolderMember.Members.Add(memberFile);

      // Controllers folder. It holds one file, the DataPortalController, generated from a CSLA
      // v6_0 API template.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Controllers",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFolder);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-CSHARP-API-CSLA-v6_0-DATA_PORTAL_CONTROLLER",
        ArtefactNameOverrideTemplate = "DataPortalController",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      // Pages folder. It holds only Error.cshtml.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_3",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Pages",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFolder);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-HOST-ERROR_CSHTML",
        ArtefactNameOverrideTemplate = "Error.cshtml",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      // Project-root settings files use suffixes _8 and _9, and the Program and
      // FakeClaimsPrincipalSubsystem files use _10 and _11. All four attach directly to the Server
      // project.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_8",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_JSON",
        ArtefactNameOverrideTemplate = "appsettings.json",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_9",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_DEV_JSON",
        ArtefactNameOverrideTemplate = "appsettings.development.json",
        EditDuringCreation = false
      };
      // The only property override on a file member in this definition. It defaults DatabaseName
      // to the solution name, so a SolutionName of Shop gives a DatabaseName default of Shop. It
      // is added before the member joins the project, but the order of these two steps does not
      // change which member carries it.
      memberFile.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "DatabaseName",
        DefaultValueTemplate = "{{SolutionName}}"
      });
      memberSvcCore.Members.Add(memberFile);

      // The host's Program uses a different template code from the WASM project's Program, though
      // both are named Program.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_10",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-HOST-CSLA-PROGRAM",
        ArtefactNameOverrideTemplate = "Program",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_11",
        ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-CSLA-FAKE_CLAIMS_PRINCIPAL_SUBSYSTEM",
        ArtefactNameOverrideTemplate = "FakeClaimsPrincipalSubsystem",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFile);




      // UIControl class library. From here on memberSvcCore points at this project, and the Server
      // project keeps the children already added to it.
      memberSvcCore = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode + "_4",
        ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-UIORCH-NET6_CLASS_LIBRARY",
        ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl",
        EditDuringCreation = true
      };
      member.Members.Add(memberSvcCore);

      memberSvcCore.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}\\UIControl"
      });


      // Navigation folder holding the INavigator and Navigator files; both attach through
      // memberFolder while it holds this folder.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Navigation",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFolder);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-INAVIGATOR",
        ArtefactNameOverrideTemplate = "INavigator",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-NAVIGATOR",
        ArtefactNameOverrideTemplate = "Navigator",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);

      // ServiceCollectionExtensions and Routes sit at the UIControl project root, added to
      // memberSvcCore rather than to the Navigation folder.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-DI_REGISTRATIONS",
        ArtefactNameOverrideTemplate = "ServiceCollectionExtensions",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFile);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_3",
        ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-ROUTES",
        ArtefactNameOverrideTemplate = "Routes",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFile);



      // CSLA v6_0 business objects class library, named {{SolutionName}}.Objects and written to
      // the Objects subfolder.
      memberSvcCore = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode + "_5",
        ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v6_0-NET6_CLASS_LIBRARY",
        ArtefactNameOverrideTemplate = "{{SolutionName}}.Objects",
        EditDuringCreation = true
      };
      member.Members.Add(memberSvcCore);

      memberSvcCore.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}\\Objects"
      });


      // DataContracts folder. Nothing is attached to it, so it stays empty.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "DataContracts",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFolder);

      // Dependency-injection registrations file at the Objects project root, from a CSLA v6_0
      // template.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-DI_REGISTRATIONS",
        ArtefactNameOverrideTemplate = "",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFile);



      // Data access library, named {{SolutionName}}.DataAccess. Its only child is a
      // dependency-injection registrations file.
      memberSvcCore = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode + "_6",
        ArtefactTemplateCode = "BI-SCRIB-PROJ-CSLA-NET6_DATA_ACCESS_LIB",
        ArtefactNameOverrideTemplate = "{{SolutionName}}.DataAccess",
        EditDuringCreation = true
      };
      member.Members.Add(memberSvcCore);

      memberSvcCore.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}\\DataAccess"
      });

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-CSHARP-DATA_ACCESS-NET6-DI_REGISTRATIONS",
        ArtefactNameOverrideTemplate = "",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFile);

      // T-SQL database project, named {{SolutionName}}.DataStorage and written to the DataStorage
      // subfolder.
      memberSvcCore = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode + "_7",
        ArtefactTemplateCode = "BI-SCRIB-PROJ-T_SQL-DATABASE_PROJECT",
        ArtefactNameOverrideTemplate = "{{SolutionName}}.DataStorage",
        EditDuringCreation = true
      };
      member.Members.Add(memberSvcCore);

      memberSvcCore.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}\\DataStorage"
      });

      // The dbo folder is held in its own variable because memberFolder is then reused for its two
      // child folders, Stored Procedures and Tables. Both children are left empty.
      var folderMember = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "dbo",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(folderMember);

      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = folderMember.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Stored Procedures",
        EditDuringCreation = false
      };
      folderMember.Members.Add(memberFolder);

      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = folderMember.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Tables",
        EditDuringCreation = false
      };
      folderMember.Members.Add(memberFolder);

      // Properties and Security folders at the database project root. The second assignment leaves
      // memberFolder holding Security for the next member.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_2",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Properties",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFolder);

      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_3",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Security",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFolder);

      // Attached to memberFolder, which holds the Security folder at this point. Its code,
      // however, is built from the project code with _4, giving
      // BI-SCRIB-SLN-CSLA-v6_0-BLAZOR_WASM_1_1_7_4.
      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_4",
        ArtefactTemplateCode = "BI-SCRIB-TSQL-DATABASE-ROLE",
        ArtefactNameOverrideTemplate = "UIRights",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);



      // MSTest project for UIControl. Its output path is two levels deep, e.g.
      // C:\Temp\Demo\Tests\UIControl with the default folder.
      memberSvcCore = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode + "_8",
        ArtefactTemplateCode = "BI-SCRIB-PROJ-TESTS-MSTEST_CSLA_NET6",
        ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl.UnitTests",
        EditDuringCreation = true
      };
      member.Members.Add(memberSvcCore);

      memberSvcCore.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
      {
        PropertyName = "OutputFolder",
        DefaultValueTemplate = "{{SolutionFolder}}\\Tests\\UIControl"
      });

      // Fakes folder holding FakeNavigator.
      memberFolder = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberSvcCore.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
        ArtefactNameOverrideTemplate = "Fakes",
        EditDuringCreation = false
      };
      memberSvcCore.Members.Add(memberFolder);

      memberFile = new ArtefactSetTemplateBatchMemberDefinition
      {
        ArtefactSetTemplateBatchMemberCode = memberFolder.ArtefactSetTemplateBatchMemberCode + "_1",
        ArtefactTemplateCode = "BI-SCRIB-TESTS-MSTEST-UIORCHESTRATION-FAKE_NAVIGATOR",
        ArtefactNameOverrideTemplate = "FakeNavigator",
        EditDuringCreation = false
      };
      memberFolder.Members.Add(memberFile);



      // The tree is complete at this point. The one batch under definition.Batches holds the
      // solution member and all seven projects beneath it.
      return definition;
    }
  }
}
