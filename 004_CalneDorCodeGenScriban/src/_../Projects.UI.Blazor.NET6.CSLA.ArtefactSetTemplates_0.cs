/*
 * Builds one artefact set template that lays out a Blazor Server project for CSLA as a tree of
 * artefacts to generate. The template has one batch, and that batch has one top-level member: the
 * project itself, named WebUI. Every folder and file inside the project is a member nested under
 * it. Each folder uses the BI-SCRIB-FOLDER-EMPTY artefact template, takes its folder name from
 * ArtefactNameOverrideTemplate, and holds its contents in its own Members collection. The template
 * is tied to its category only by the category code string, and GetDefinition builds the whole
 * graph anew on every call.
 */
using System;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI.Blazor.NET6.CSLA
{
	/// <summary>
	/// Has no fields and no constructor parameters, so every instance returns an equal definition.
	/// </summary>
	internal class BlazorServer : IArtefactSetTemplateDefinitionFactory
	{
		/// <summary>
		/// Returns a freshly constructed object graph each time, so a caller that changes the
		/// result does not affect later calls.
		/// </summary>
		public ArtefactSetTemplateDefinition GetDefinition()
		{
			// Batches = { ... } and Members = { ... } are collection initializers. They call Add
			// on the collection the property already holds rather than assigning a new one, so
			// they rely on the definition types creating those collections themselves. The
			// category code literal below has the same value as Category.CategoryCode in this
			// namespace but does not reference it, so changing one does not change the other.
			return new ArtefactSetTemplateDefinition
			{
				ArtefactSetTemplateCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER",
				ArtefactSetTemplateName = "Blazor Server Project for CSLA",
				ArtefactSetTemplateDescription = "A Blazor server project, including all of its default classes",
				ArtefactSetTemplateCategoryCode = "PROJECTS-UI-BLAZOR-NET6-CSLA",
				Sequence = 1,
				Batches =
				{
					new ArtefactSetTemplateBatchDefinition
					{
						// The batch code adds _1 to the template code. Each level of members below
						// adds one more numbered segment for its position among its siblings, so a
						// member's code spells out its path from the batch.
						ArtefactSetTemplateBatchCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1",
						ArtefactSetTemplateBatchName = "Blazor Server Project",
						ArtefactSetTemplateBatchDescription = "",
						RequiresParent = true,
						RequiresDataStructure = false,
						Sequence = 1,
						Members =
						{
							new ArtefactSetTemplateBatchMemberDefinition
							{
								// The project member is the only one with EditDuringCreation set
								// to true; every nested member has it false. Its direct members
								// are, in order, four folders (Properties, wwwroot, Components,
								// Pages) and then six files (_Imports.razor, App.razor,
								// appsettings.json, appsettings.development.json, Program,
								// FakeClaimsPrincipalSubsystem). Program and
								// FakeClaimsPrincipalSubsystem are the only file names given
								// without an extension. A seventh file appended at the end would
								// follow the pattern as ..._1_1_11.
								ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1",
								ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET6-CSLA-BLAZOR_SERVER",
								ArtefactNameOverrideTemplate = "WebUI",
								EditDuringCreation = true,
								Members = {
									new ArtefactSetTemplateBatchMemberDefinition
									{
										// Properties is a folder with no members, so only the
										// empty folder is produced. Its code ends _1_1_1: the
										// first member of the project member _1_1.
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_1",
										ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
										ArtefactNameOverrideTemplate = "Properties",
										EditDuringCreation = false
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_2",
										ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
										ArtefactNameOverrideTemplate = "wwwroot",
										EditDuringCreation = false,
										Members = {
											new ArtefactSetTemplateBatchMemberDefinition {
												// The css folder is two folder levels down (wwwroot,
												// then css). It mixes file members with a further
												// folder, bootstrap.
												ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_2_1",
												ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
												ArtefactNameOverrideTemplate = "css",
												EditDuringCreation = false,
												Members = {
													new ArtefactSetTemplateBatchMemberDefinition {
														// The three stylesheets come from three differently
														// prefixed artefact templates (BLAZOR-NET6, plain
														// CSS, and BLAZOR). Each code must be copied exactly
														// as written, because the codes do not share one
														// pattern.
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_2_1_1",
														ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-NET6-SITE_CSS",
														ArtefactNameOverrideTemplate = "site.css",
														EditDuringCreation = false
													},
													new ArtefactSetTemplateBatchMemberDefinition {
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_2_1_2",
														ArtefactTemplateCode = "BI-SCRIB-CSS-LIST_CSS",
														ArtefactNameOverrideTemplate = "list.css",
														EditDuringCreation = false
													},
													new ArtefactSetTemplateBatchMemberDefinition {
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_2_1_3",
														ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-FORM_CSS",
														ArtefactNameOverrideTemplate = "form.css",
														EditDuringCreation = false
													},
													new ArtefactSetTemplateBatchMemberDefinition {
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_2_1_4",
														ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
														ArtefactNameOverrideTemplate = "bootstrap",
														EditDuringCreation = false,
														Members = {
															new ArtefactSetTemplateBatchMemberDefinition {
																// This is the deepest member in the tree. Its code
																// _1_1_2_1_4_1 traces as: project _1_1, wwwroot
																// position 2, css position 1, bootstrap position 4,
																// and then first file 1.
																ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_2_1_4_1",
																ArtefactTemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN",
																ArtefactNameOverrideTemplate = "bootstrap.min.css",
																EditDuringCreation = false
															}
														}
													}
												}
											}
										}
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_3",
										ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
										ArtefactNameOverrideTemplate = "Components",
										EditDuringCreation = false,
										Members = {
											new ArtefactSetTemplateBatchMemberDefinition {
												// Index.razor uses the general
												// BI-SCRIB-BLAZOR-EMPTY_RAZOR template, whereas the
												// Shared razor files use NET6-specific templates.
												ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_3_1",
												ArtefactTemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR",
												ArtefactNameOverrideTemplate = "Index.razor",
												EditDuringCreation = false
											},
											new ArtefactSetTemplateBatchMemberDefinition {
												ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_3_2",
												ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
												ArtefactNameOverrideTemplate = "Shared",
												EditDuringCreation = false,
												Members = {
													new ArtefactSetTemplateBatchMemberDefinition {
														// Each Shared .razor file is followed by its
														// .razor.css file. The stylesheet templates use the
														// BI-SCRIB-UI-BLAZOR-NET6 prefix, while the razor
														// templates use BI-SCRIB-BLAZOR-NET6, so the two
														// prefixes differ within the same pair.
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_3_2_1",
														ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-MAIN_LAYOUT_RAZOR",
														ArtefactNameOverrideTemplate = "MainLayout.razor",
														EditDuringCreation = false
													},
													new ArtefactSetTemplateBatchMemberDefinition {
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_3_2_2",
														ArtefactTemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-MAIN_LAYOUT_RAZOR_CSS",
														ArtefactNameOverrideTemplate = "MainLayout.razor.css",
														EditDuringCreation = false
													},
													new ArtefactSetTemplateBatchMemberDefinition {
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_3_2_3",
														ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-NAVMENU_RAZOR",
														ArtefactNameOverrideTemplate = "NavMenu.razor",
														EditDuringCreation = false
													},
													new ArtefactSetTemplateBatchMemberDefinition {
														ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_3_2_4",
														ArtefactTemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-NAV_MENU_RAZOR_CSS",
														ArtefactNameOverrideTemplate = "NavMenu.razor.css",
														EditDuringCreation = false
													}
												}
											}
										}
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_4",
										ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
										ArtefactNameOverrideTemplate = "Pages",
										EditDuringCreation = false,
										Members = {
											new ArtefactSetTemplateBatchMemberDefinition {
												// Of the three Pages files, only _Host.cshtml uses a
												// CSLA-specific server template. _Layout.cshtml and
												// Error.cshtml use the plain NET6 server templates.
												ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_4_1",
												ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-HOST_CSHTML",
												ArtefactNameOverrideTemplate = "_Host.cshtml",
												EditDuringCreation = false
											},
											new ArtefactSetTemplateBatchMemberDefinition {
												ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_4_2",
												ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-LAYOUT_CSHTML",
												ArtefactNameOverrideTemplate = "_Layout.cshtml",
												EditDuringCreation = false
											},
											new ArtefactSetTemplateBatchMemberDefinition {
												ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_4_3",
												ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-ERROR_CSHTML",
												ArtefactNameOverrideTemplate = "Error.cshtml",
												EditDuringCreation = false
											}
										}
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_5",
										ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-IMPORTS_RAZOR",
										ArtefactNameOverrideTemplate = "_Imports.razor",
										EditDuringCreation = false
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_6",
										ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APP_RAZOR",
										ArtefactNameOverrideTemplate = "App.razor",
										EditDuringCreation = false
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_7",
										ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_JSON",
										ArtefactNameOverrideTemplate = "appsettings.json",
										EditDuringCreation = false
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_8",
										ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_DEV_JSON",
										ArtefactNameOverrideTemplate = "appsettings.development.json",
										EditDuringCreation = false
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_9",
										ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-PROGRAM",
										ArtefactNameOverrideTemplate = "Program",
										EditDuringCreation = false
									},
									new ArtefactSetTemplateBatchMemberDefinition {
										ArtefactSetTemplateBatchMemberCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET6-CSLA-BLAZOR_SERVER_1_1_10",
										ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET6-CSLA-FAKE_CLAIMS_PRINCIPAL_SUBSYSTEM",
										ArtefactNameOverrideTemplate = "FakeClaimsPrincipalSubsystem",
										EditDuringCreation = false
									}
								}
							}
						}
					}
				}
			};
		}
	}
}
