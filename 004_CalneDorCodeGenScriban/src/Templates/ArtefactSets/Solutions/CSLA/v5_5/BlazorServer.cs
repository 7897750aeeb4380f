/*
 * Builds the complete metadata tree for a generated Blazor Server solution that uses CSLA: the set
 * definition, its two input properties, one batch, and a nested hierarchy of batch members. Each
 * member names another artefact template by its code. GetDefinition builds a fresh tree on every
 * call and works only with local variables. The solution member is the root of the batch; the
 * .editorconfig file and six project members are its children, and folders and files nest beneath
 * each project. Member names and output folders are double-brace templates that refer back to the
 * SolutionName and SolutionFolder properties.
 */
using System;

using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA.v5_5
{
  /// <summary>
  /// Factory to create the metadata for the Blazor Server Solution template.
  /// </summary>
  internal class BlazorServer : IArtefactSetTemplateDefinitionFactory
  {
    /// <see cref="IArtefactSetTemplateDefinitionFactory.GetDefinition"/>
    public ArtefactSetTemplateDefinition GetDefinition()
    {
      // The set-level record that every other object below hangs from, directly or indirectly.
      // Properties and Batches are filled after construction rather than in the initializer. The
      // returned object is this instance, so anything added to its collections before the final
      // return is part of the definition.
      ArtefactSetTemplateDefinition result = new ArtefactSetTemplateDefinition { ArtefactSetTemplateCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER", ArtefactSetTemplateName = "Blazor Server Solution using CSLA", ArtefactSetTemplateDescription = "A Blazor server solution, using CSLA", ArtefactSetTemplateCategoryCode = "SOLUTIONS-CSLA-v5_5", Sequence = 1 };
	  // First of the two set-level properties. SolutionName has no default, so the user must
	  // supply it. Later members use it through the {{SolutionName}} placeholder to name projects,
	  // and to default the database name.
	  ArtefactSetTemplatePropertyDefinition p = new ArtefactSetTemplatePropertyDefinition { PropertyName = "SolutionName", PropertyFriendlyName = "Solution Name", PropertyDescription = "The name of the overall solution", DefaultValueTemplate = "", EditorTypeCode = "TEXTBOX", Sequence = 1 }; 
      result.Properties.Add(p);
      // SolutionFolder defaults to C:\Temp\Demo, and its rules XML lists Required and
      // NoTrailingSlash. Each OutputFolder override below appends a backslash and a subfolder to
      // {{SolutionFolder}}. With the default value, the WebUI project's folder would read
      // C:\Temp\Demo\WebUI. A trailing slash on the input would double the separator in every one
      // of those paths.
      p = new ArtefactSetTemplatePropertyDefinition { PropertyName = "SolutionFolder", PropertyFriendlyName = "Solution Folder", PropertyDescription = "The folder into which to place the solution", DefaultValueTemplate =  @"C:\Temp\Demo", ValidationRulesXML =  @"<ValidationRules><Required /><NoTrailingSlash /></ValidationRules>", EditorTypeCode = "TEXTBOX", Sequence = 2 }; 
      result.Properties.Add(p);
      // The only batch in this set. It is flagged as needing neither a data structure nor a
      // parent, and every generated member is reached from this batch's Members collection.
      ArtefactSetTemplateBatchDefinition b = new ArtefactSetTemplateBatchDefinition { ArtefactSetTemplateBatchCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1", ArtefactSetTemplateBatchName = "Blazor Server Solution", ArtefactSetTemplateBatchDescription = "Complete Blazor Server Solution using CSLA, with all required projects", RequiresDataStructure = false, RequiresParent = false, Sequence = 1 };
      result.Batches.Add(b);
			// Root member: an empty solution artefact named after SolutionName. If SolutionName
			// were Shop, the solution would be named Shop. It is one of only seven members with
			// EditDuringCreation set to true; the other six are the project members added as its
			// direct children.
			ArtefactSetTemplateBatchMemberDefinition m = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1", ArtefactTemplateCode = "BI-SCRIB-SLN-EMPTY", ArtefactNameOverrideTemplate = "{{SolutionName}}", EditDuringCreation = true };
	  // Points the solution's OutputFolder at the SolutionFolder value itself, with no subfolder.
	  // The project overrides below add their own subfolders beneath this same base.
	  ArtefactSetTemplateBatchMemberPropertyOverrideDefinition mp = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="OutputFolder", DefaultValueTemplate = "{{SolutionFolder}}", ValidationRulesXML = null };
      m.PropertyOverrides.Add(mp);
      // The solution member is added to the batch before any children are attached to it. All
      // later nesting goes through the m variable and its descendants.
      b.Members.Add(m);
      // .editorconfig file
			ArtefactSetTemplateBatchMemberDefinition mm = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_WASM_1_1_1", ArtefactTemplateCode = "BI-SCRIB-MISC-CSLA-v5_5-EDITORCONFIG", ArtefactNameOverrideTemplate = ".editorconfig", EditDuringCreation = false };
      // The .editorconfig member becomes a direct child of the solution, not of any project. It
      // has no property overrides, so it takes whatever defaults its own template defines.
      m.Members.Add(mm);
			// The web UI project, named {{SolutionName}}.WebUI. With SolutionName Shop, that gives
			// Shop.WebUI.
			ArtefactSetTemplateBatchMemberDefinition m1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2", ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET3_1-CSLA-BLAZOR_SERVER", ArtefactNameOverrideTemplate = "{{SolutionName}}.WebUI", EditDuringCreation = true };
			// The mp variable is reused here. It now holds a new override object, so the
			// solution's earlier override is unaffected. This one places the WebUI project in a
			// WebUI subfolder of SolutionFolder.
			mp = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="OutputFolder", DefaultValueTemplate = "{{SolutionFolder}}\\WebUI", ValidationRulesXML = null };
      m1.PropertyOverrides.Add(mp);
      m.Members.Add(m1);
			// Folder members use the shared empty-folder template; only the override name differs,
			// here Properties.
			ArtefactSetTemplateBatchMemberDefinition m1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Properties", EditDuringCreation = false };
      m1.Members.Add(m1_1);
			ArtefactSetTemplateBatchMemberDefinition m1_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_2", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "wwwroot", EditDuringCreation = false };
      m1.Members.Add(m1_2);
			// The css folder is nested under wwwroot (m1_2), not directly under the project. The
			// three stylesheet members that follow are attached to this css folder.
			ArtefactSetTemplateBatchMemberDefinition m1_2_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_2_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "css", EditDuringCreation = false };
      m1_2.Members.Add(m1_2_1);
			// Each stylesheet is a separate member with its own template code, named here as
			// site.css.
			ArtefactSetTemplateBatchMemberDefinition m1_2_1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_2_1_1", ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-SITE_CSS", ArtefactNameOverrideTemplate = "site.css", EditDuringCreation = false };
      m1_2_1.Members.Add(m1_2_1_1);
			ArtefactSetTemplateBatchMemberDefinition m1_2_1_1_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_2_1_2", ArtefactTemplateCode = "BI-SCRIB-CSS-LIST_CSS", ArtefactNameOverrideTemplate = "list.css", EditDuringCreation = false };
      m1_2_1.Members.Add(m1_2_1_1_2);
			ArtefactSetTemplateBatchMemberDefinition m1_2_1_1_3 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_2_1_3", ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-FORM_CSS", ArtefactNameOverrideTemplate = "form.css", EditDuringCreation = false };
      m1_2_1.Members.Add(m1_2_1_1_3);
			// The bootstrap folder is attached to the css folder (m1_2_1), making it a sibling of
			// the three stylesheets. Its single child file is added on the next member.
			ArtefactSetTemplateBatchMemberDefinition m1_2_1_1_3_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_3_1_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "bootstrap", EditDuringCreation = false };
      m1_2_1.Members.Add(m1_2_1_1_3_1);
			ArtefactSetTemplateBatchMemberDefinition m1_2_1_1_3_1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_3_1_1_1", ArtefactTemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN", ArtefactNameOverrideTemplate = "bootstrap.min.css", EditDuringCreation = false };
      m1_2_1_1_3_1.Members.Add(m1_2_1_1_3_1_1);
			// Components folder under the WebUI project. It holds Index.razor and a nested Shared
			// folder.
			ArtefactSetTemplateBatchMemberDefinition m1_3 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_4", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Components", EditDuringCreation = false };
      m1.Members.Add(m1_3);
			// Index.razor uses the generic empty-razor template rather than a dedicated page
			// template.
			ArtefactSetTemplateBatchMemberDefinition m1_3_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_4_1", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR", ArtefactNameOverrideTemplate = "Index.razor", EditDuringCreation = false };
      m1_3.Members.Add(m1_3_1);
			ArtefactSetTemplateBatchMemberDefinition m1_3_1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_4_1_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Shared", EditDuringCreation = false };
      m1_3.Members.Add(m1_3_1_1);
			ArtefactSetTemplateBatchMemberDefinition m1_3_1_1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_4_1_1_1", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-LAYOUT_RAZOR", ArtefactNameOverrideTemplate = "MainLayout.razor", EditDuringCreation = false };
      m1_3_1_1.Members.Add(m1_3_1_1_1);
			ArtefactSetTemplateBatchMemberDefinition m1_3_1_1_1_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_4_1_1_2", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NAVMENU_RAZOR", ArtefactNameOverrideTemplate = "NavMenu.razor", EditDuringCreation = false};
      m1_3_1_1.Members.Add(m1_3_1_1_1_2);
			// Pages folder holding the two Razor Pages files for the server host.
			ArtefactSetTemplateBatchMemberDefinition m1_4 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_5", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Pages", EditDuringCreation = false };
      m1.Members.Add(m1_4);
			// _Host.cshtml and Error.cshtml go under Pages, while _Imports.razor and App.razor go
			// directly under the project root.
			ArtefactSetTemplateBatchMemberDefinition m1_4_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_5_1", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-HOST_CSHTML", ArtefactNameOverrideTemplate = "_Host.cshtml", EditDuringCreation = false };
      m1_4.Members.Add(m1_4_1);
			ArtefactSetTemplateBatchMemberDefinition m1_4_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_5_2", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-ERROR_CSHTML", ArtefactNameOverrideTemplate = "Error.cshtml", EditDuringCreation = false };
      m1_4.Members.Add(m1_4_2);
			// Project-root files from here on are added to m1 itself, not to any of its folders.
			ArtefactSetTemplateBatchMemberDefinition m1_5 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_6", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-IMPORTS_RAZOR", ArtefactNameOverrideTemplate = "_Imports.razor", EditDuringCreation = false };
      m1.Members.Add(m1_5);
			ArtefactSetTemplateBatchMemberDefinition m1_6 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_7", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APP_RAZOR", ArtefactNameOverrideTemplate = "App.razor", EditDuringCreation = false };
      m1.Members.Add(m1_6);
			// Two settings files follow. Only the development one carries a property override.
			ArtefactSetTemplateBatchMemberDefinition m1_7 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_8", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_JSON", ArtefactNameOverrideTemplate = "appsettings.json", EditDuringCreation = false };
      m1.Members.Add(m1_7);
			ArtefactSetTemplateBatchMemberDefinition m1_8 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_9", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_DEV_JSON", ArtefactNameOverrideTemplate = "appsettings.development.json", EditDuringCreation = false };
	  // The development settings file defaults its DatabaseName to the solution name. For
	  // SolutionName Shop, the database name would default to Shop unless edited.
	  ArtefactSetTemplateBatchMemberPropertyOverrideDefinition m1_8_p = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="DatabaseName", DefaultValueTemplate = "{{SolutionName}}", ValidationRulesXML = null };
      m1_8.PropertyOverrides.Add(m1_8_p);
      m1.Members.Add(m1_8);
			// Program, Startup and the two fake-provider classes are named without file
			// extensions. Their templates take the name as given.
			ArtefactSetTemplateBatchMemberDefinition m1_9 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_10", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-PROGRAM", ArtefactNameOverrideTemplate = "Program", EditDuringCreation = false };
      m1.Members.Add(m1_9);
			ArtefactSetTemplateBatchMemberDefinition m1_10 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_11", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-STARTUP", ArtefactNameOverrideTemplate = "Startup", EditDuringCreation = false };
      m1.Members.Add(m1_10);
			// Two fake CSLA and authentication support classes, both placed at the WebUI project
			// root.
			ArtefactSetTemplateBatchMemberDefinition m1_11 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_12", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_APP_CONTEXT_MGR", ArtefactNameOverrideTemplate = "FakeApplicationContextManager", EditDuringCreation = false };
      m1.Members.Add(m1_11);
			ArtefactSetTemplateBatchMemberDefinition m1_12 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_2_13", ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_AUTH_STATE_PROVIDER", ArtefactNameOverrideTemplate = "FakeAuthenticationStateProvider", EditDuringCreation = false };
      m1.Members.Add(m1_12);
			// Second project, named {{SolutionName}}.UIControl, built from a .NET Standard 2 class
			// library template. Its OutputFolder override places it in a UIControl subfolder.
			ArtefactSetTemplateBatchMemberDefinition m2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_3", ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-UIORCH-CLASS_LIBRARY_NETSTD2", ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl", EditDuringCreation = true };
	  ArtefactSetTemplateBatchMemberPropertyOverrideDefinition m2_p = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="OutputFolder", DefaultValueTemplate = "{{SolutionFolder}}\\UIControl", ValidationRulesXML = null };
      m2.PropertyOverrides.Add(m2_p);
      m.Members.Add(m2);
			// Navigation folder holding the navigator interface and its implementation as two
			// separate members.
			ArtefactSetTemplateBatchMemberDefinition m2_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_3_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Navigation", EditDuringCreation = false };
      m2.Members.Add(m2_1);
			ArtefactSetTemplateBatchMemberDefinition m2_1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_3_1_1", ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-INAVIGATOR", ArtefactNameOverrideTemplate = "INavigator", EditDuringCreation = false };
      m2_1.Members.Add(m2_1_1);
			ArtefactSetTemplateBatchMemberDefinition m2_1_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_3_1_2", ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-NAVIGATOR", ArtefactNameOverrideTemplate = "Navigator", EditDuringCreation = false };
      m2_1.Members.Add(m2_1_2);
			// Dependency-injection registrations and routes sit at the UIControl project root,
			// outside the Navigation folder.
			ArtefactSetTemplateBatchMemberDefinition m2_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_3_2", ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-DI_REGISTRATIONS", ArtefactNameOverrideTemplate = "ServiceCollectionExtensions", EditDuringCreation = false };
      m2.Members.Add(m2_2);
			ArtefactSetTemplateBatchMemberDefinition m2_3 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_3_3", ArtefactTemplateCode = "BI-SCRIB-CSHARP-UIORCH-ROUTES", ArtefactNameOverrideTemplate = "Routes", EditDuringCreation = false};
      m2.Members.Add(m2_3);
			// Third project, {{SolutionName}}.Objects, using the CSLA class library template. Its
			// only child is an empty DataContracts folder.
			ArtefactSetTemplateBatchMemberDefinition m3 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_4", ArtefactTemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v5_5-CLASS_LIBRARY_NETSTD2", ArtefactNameOverrideTemplate = "{{SolutionName}}.Objects", EditDuringCreation = true };
	  ArtefactSetTemplateBatchMemberPropertyOverrideDefinition m3_p = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="OutputFolder", DefaultValueTemplate = "{{SolutionFolder}}\\Objects", ValidationRulesXML = null };
      m3.PropertyOverrides.Add(m3_p);
      m.Members.Add(m3);
			ArtefactSetTemplateBatchMemberDefinition m3_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_4_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "DataContracts", EditDuringCreation = false };
      m3.Members.Add(m3_1);
			// Fourth project, {{SolutionName}}.DataAccess, placed in a DataAccess subfolder of
			// SolutionFolder. All of its seven members are files added directly to the project
			// root.
			ArtefactSetTemplateBatchMemberDefinition m4 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_5", ArtefactTemplateCode = "BI-SCRIB-PROJ-CSLA-DATA_ACCESS_LIB_NETSTD2", ArtefactNameOverrideTemplate = "{{SolutionName}}.DataAccess", EditDuringCreation = true };
	  ArtefactSetTemplateBatchMemberPropertyOverrideDefinition m4_p = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="OutputFolder", DefaultValueTemplate = "{{SolutionFolder}}\\DataAccess", ValidationRulesXML = null };
      m4.PropertyOverrides.Add(m4_p);
      m.Members.Add(m4);
			// This member and the transaction-scope and connection-manager members below leave
			// ArtefactNameOverrideTemplate empty.
			ArtefactSetTemplateBatchMemberDefinition m4_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_5_1", ArtefactTemplateCode = "BI-SCRIB-CSHARP-DATA_ACCESS-DI_REGISTRATIONS", ArtefactNameOverrideTemplate = "", EditDuringCreation = false };
      m4.Members.Add(m4_1);
			// Four exception classes share the single exception template; only the override name
			// distinguishes them: ConcurrencyException, IncorrectRowCountException,
			// UnknownReturnValueException and UnknownDatabaseException.
			ArtefactSetTemplateBatchMemberDefinition m4_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_5_2", ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION", ArtefactNameOverrideTemplate = "ConcurrencyException", EditDuringCreation = false };
      m4.Members.Add(m4_2);
			ArtefactSetTemplateBatchMemberDefinition m4_3 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_5_3", ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION", ArtefactNameOverrideTemplate = "IncorrectRowCountException", EditDuringCreation = false };
      m4.Members.Add(m4_3);
			ArtefactSetTemplateBatchMemberDefinition m4_4 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_5_4", ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION", ArtefactNameOverrideTemplate = "UnknownReturnValueException", EditDuringCreation = false };
      m4.Members.Add(m4_4);
			ArtefactSetTemplateBatchMemberDefinition m4_5 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_5_5", ArtefactTemplateCode = "BI-SCRIB-CSHARP-EXCEPTION", ArtefactNameOverrideTemplate = "UnknownDatabaseException", EditDuringCreation = false };
      m4.Members.Add(m4_5);
			// Transaction scope factory and connection manager complete the data access project.
			ArtefactSetTemplateBatchMemberDefinition m4_6 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_5_6", ArtefactTemplateCode = "BI-SCRIB-CSHARP-TRANS_SCOPE_FACTORY", ArtefactNameOverrideTemplate = "", EditDuringCreation = false };
      m4.Members.Add(m4_6);
			ArtefactSetTemplateBatchMemberDefinition m4_7 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-DATA_ACCESS_1_1_5_7", ArtefactTemplateCode = "BI-SCRIB-CSHARP-CONNECTION_MANAGER", ArtefactNameOverrideTemplate = "", EditDuringCreation = false };
      m4.Members.Add(m4_7);
			// Fifth project, a T-SQL database project named {{SolutionName}}.DataStorage and
			// placed in a DataStorage subfolder.
			ArtefactSetTemplateBatchMemberDefinition m5 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_6", ArtefactTemplateCode = "BI-SCRIB-PROJ-T_SQL-DATABASE_PROJECT", ArtefactNameOverrideTemplate = "{{SolutionName}}.DataStorage", EditDuringCreation = true };
	  ArtefactSetTemplateBatchMemberPropertyOverrideDefinition m5_p = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="OutputFolder", DefaultValueTemplate = "{{SolutionFolder}}\\DataStorage", ValidationRulesXML = null };
      m5.PropertyOverrides.Add(m5_p);
      m.Members.Add(m5);
			// The dbo folder gets two empty subfolders, Stored Procedures and Tables. Properties
			// and Security are siblings of dbo at the project root.
			ArtefactSetTemplateBatchMemberDefinition m5_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_6_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "dbo", EditDuringCreation = false };
      m5.Members.Add(m5_1);
			ArtefactSetTemplateBatchMemberDefinition m5_1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_6_1_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Stored Procedures", EditDuringCreation = false };
      m5_1.Members.Add(m5_1_1);
			ArtefactSetTemplateBatchMemberDefinition m5_1_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_6_1_2", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Tables", EditDuringCreation = false };
      m5_1.Members.Add(m5_1_2);
			ArtefactSetTemplateBatchMemberDefinition m5_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_6_2", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Properties", EditDuringCreation = false };
      m5.Members.Add(m5_2);
			// Security folder; its only child is a database role member.
			ArtefactSetTemplateBatchMemberDefinition m5_3 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_6_3", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Security", EditDuringCreation = false };
      m5.Members.Add(m5_3);
			// The UIRights database role is attached to the Security folder (m5_3), not to the
			// project root.
			ArtefactSetTemplateBatchMemberDefinition m5_3_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_6_4", ArtefactTemplateCode = "BI-SCRIB-TSQL-DATABASE-ROLE", ArtefactNameOverrideTemplate = "UIRights", EditDuringCreation = false };
      m5_3.Members.Add(m5_3_1);
			// Sixth project, an MSTest project named {{SolutionName}}.UIControl.UnitTests. Its
			// output path nests two levels deep, under Tests\UIControl, so with the default folder
			// it would be C:\Temp\Demo\Tests\UIControl.
			ArtefactSetTemplateBatchMemberDefinition m6 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_7", ArtefactTemplateCode = "BI-SCRIB-PROJ-TESTS-MSTEST_CSLA_NETCORE31", ArtefactNameOverrideTemplate = "{{SolutionName}}.UIControl.UnitTests", EditDuringCreation = true };
	  ArtefactSetTemplateBatchMemberPropertyOverrideDefinition m6_p = new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition { PropertyName ="OutputFolder", DefaultValueTemplate = "{{SolutionFolder}}\\Tests\\UIControl", ValidationRulesXML = null };
      m6.PropertyOverrides.Add(m6_p);
      m.Members.Add(m6);
			// Fakes folder containing a fake navigator for the unit tests. It sits beside the
			// Navigator built into the UIControl project.
			ArtefactSetTemplateBatchMemberDefinition m6_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_7_1", ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY", ArtefactNameOverrideTemplate = "Fakes", EditDuringCreation = false };
      m6.Members.Add(m6_1);
			ArtefactSetTemplateBatchMemberDefinition m6_1_1 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_7_1_1", ArtefactTemplateCode = "BI-SCRIB-TESTS-MSTEST-UIORCHESTRATION-FAKE_NAVIGATOR", ArtefactNameOverrideTemplate = "FakeNavigator", EditDuringCreation = false };
      m6_1.Members.Add(m6_1_1);
			// A test-project Startup member. It uses its own template code, distinct from the web
			// project's Startup.
			ArtefactSetTemplateBatchMemberDefinition m6_2 = new ArtefactSetTemplateBatchMemberDefinition { ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-SLN-CSLA-BLAZOR_SERVER_1_1_7_2", ArtefactTemplateCode = "BI-SCRIB-TESTS-MSTEST-CSLA-v5_5-STARTUP", ArtefactNameOverrideTemplate = "Startup", EditDuringCreation = false };
      m6.Members.Add(m6_2);
		// By this point the result holds two properties, one batch, and one root member with seven
		// direct children.
		return result;
    }

  }
}
