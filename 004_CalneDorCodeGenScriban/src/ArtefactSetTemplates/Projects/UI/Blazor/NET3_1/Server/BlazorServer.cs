/*
 * Builds the set-template definition for a Blazor Server project as one batch that holds a single
 * tree of artefacts. The project artefact is the only direct member of the batch, and every folder
 * and file is added to the Members list of its parent, so the object graph follows the generated
 * folder layout. Each member's code is its parent's code plus an underscore and the member's
 * position among its siblings. This makes construction order matter: a parent must be built before
 * a child can derive its code from it.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

#nullable enable

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI.Blazor
{
    [ArtefactSetTemplate]
    internal class BlazorServer : IArtefactSetTemplateDefinitionFactory
    {
        /// <summary>
        /// Builds a new graph on every call; nothing is cached or shared between calls.
        /// </summary>
        public ArtefactSetTemplateDefinition GetDefinition()
        {
            // The set template's code is the seed from which the batch code, and through it every
            // member code, is derived.
            var retVal = new ArtefactSetTemplateDefinition
            {
                ArtefactSetTemplateCode = "BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-BLAZOR_SERVER",
                ArtefactSetTemplateName = "Blazor Server Project",
                ArtefactSetTemplateDescription = "A Blazor server project, including all of its default classes",
                ArtefactSetTemplateCategoryCode = "PROJECTS-UI-BLAZOR-NET3_1",
                Sequence = 1
            };

            // Variable numbers count the project (batch1Member1) and its direct children
            // (batch1Member2 to batch1Member11) in creation order, so each direct child's code
            // suffix is one less than its variable number. Deeper names append the node's position
            // under its parent.
            ArtefactSetTemplateBatchDefinition batch1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member2;
            ArtefactSetTemplateBatchMemberDefinition batch1Member3;
            ArtefactSetTemplateBatchMemberDefinition batch1Member3Member1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member3Member1Member1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member3Member1Member2;
            ArtefactSetTemplateBatchMemberDefinition batch1Member3Member1Member2Member1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member4;
            ArtefactSetTemplateBatchMemberDefinition batch1Member4Member1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member4Member2;
            ArtefactSetTemplateBatchMemberDefinition batch1Member4Member2Member1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member4Member2Member2;
            ArtefactSetTemplateBatchMemberDefinition batch1Member5;
            ArtefactSetTemplateBatchMemberDefinition batch1Member5Member1;
            ArtefactSetTemplateBatchMemberDefinition batch1Member5Member2;
            ArtefactSetTemplateBatchMemberDefinition batch1Member6;
            ArtefactSetTemplateBatchMemberDefinition batch1Member7;
            ArtefactSetTemplateBatchMemberDefinition batch1Member8;
            ArtefactSetTemplateBatchMemberDefinition batch1Member9;
            ArtefactSetTemplateBatchMemberDefinition batch1Member10;
            ArtefactSetTemplateBatchMemberDefinition batch1Member11;

            // The batch code is the set code plus _1, giving
            // BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-BLAZOR_SERVER_1.
            batch1 = new ArtefactSetTemplateBatchDefinition
            {
                ArtefactSetTemplateBatchCode = $"{retVal.ArtefactSetTemplateCode}_1",
                ArtefactSetTemplateBatchName = "Blazor Server Project",
                ArtefactSetTemplateBatchDescription = "",
                RequiresParent = true,
                RequiresDataStructure = false,
                Sequence = 1
            };
            retVal.Batches.Add(batch1);

            // This project node, named WebUI, is the root that all other members hang from. It is
            // the only node with EditDuringCreation set to true. Its code is the batch code plus
            // _1.
            batch1Member1 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1.ArtefactSetTemplateBatchCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-PROJ-BLAZOR-SERVER_NETCORE31",
                ArtefactNameOverrideTemplate = "WebUI",
                EditDuringCreation = true
            };
            batch1.Members.Add(batch1Member1);
            // As the project's first child, its code is
            // BI-SCRIB-PROJ-UI-BLAZOR-NET3_1-BLAZOR_SERVER_1_1_1. This folder gets no children,
            // unlike the other BI-SCRIB-FOLDER-EMPTY folders built below.
            batch1Member2 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Properties",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member2);
            // wwwroot is the project's second child (suffix _2). The same folder template is
            // reused for css and bootstrap, which hold the file members nested under wwwroot.
            batch1Member3 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_2",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "wwwroot",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member3);
            // The code is built from wwwroot's code and ends in _1_1_2_1 after the set code.
            batch1Member3Member1 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member3.ArtefactSetTemplateBatchMemberCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "css",
                EditDuringCreation = false
            };
            batch1Member3.Members.Add(batch1Member3Member1);
            // site.css and the bootstrap folder are siblings under css, numbered _1 and _2 in the
            // order they are added.
            batch1Member3Member1Member1 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member3Member1.ArtefactSetTemplateBatchMemberCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-CSS-BLAZOR-SITE_CSS",
                ArtefactNameOverrideTemplate = "site.css",
                EditDuringCreation = false
            };
            batch1Member3Member1.Members.Add(batch1Member3Member1Member1);
            batch1Member3Member1Member2 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member3Member1.ArtefactSetTemplateBatchMemberCode}_2",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "bootstrap",
                EditDuringCreation = false
            };
            batch1Member3Member1.Members.Add(batch1Member3Member1Member2);
            // This is the deepest node, five levels below the batch. Its code is the set code
            // followed by _1_1_2_1_2_1: batch, project, wwwroot, css, bootstrap, then itself.
            batch1Member3Member1Member2Member1 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member3Member1Member2.ArtefactSetTemplateBatchMemberCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN",
                ArtefactNameOverrideTemplate = "bootstrap.min.css",
                EditDuringCreation = false
            };
            batch1Member3Member1Member2.Members.Add(batch1Member3Member1Member2Member1);
            // Components is the project's third child (_3). It holds Index.razor and a Shared
            // folder.
            batch1Member4 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_3",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Components",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member4);
            batch1Member4Member1 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member4.ArtefactSetTemplateBatchMemberCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR",
                ArtefactNameOverrideTemplate = "Index.razor",
                EditDuringCreation = false
            };
            batch1Member4.Members.Add(batch1Member4Member1);
            batch1Member4Member2 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member4.ArtefactSetTemplateBatchMemberCode}_2",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Shared",
                EditDuringCreation = false
            };
            batch1Member4.Members.Add(batch1Member4Member2);
            // MainLayout.razor and NavMenu.razor share the Shared folder. Their codes are fixed in
            // the initializers, so swapping the two Add calls would change list order but not
            // their codes.
            batch1Member4Member2Member1 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member4Member2.ArtefactSetTemplateBatchMemberCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-LAYOUT_RAZOR",
                ArtefactNameOverrideTemplate = "MainLayout.razor",
                EditDuringCreation = false
            };
            batch1Member4Member2.Members.Add(batch1Member4Member2Member1);
            batch1Member4Member2Member2 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member4Member2.ArtefactSetTemplateBatchMemberCode}_2",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NAVMENU_RAZOR",
                ArtefactNameOverrideTemplate = "NavMenu.razor",
                EditDuringCreation = false
            };
            batch1Member4Member2.Members.Add(batch1Member4Member2Member2);
            // Pages is the fourth child (_4) and holds _Host.cshtml and Error.cshtml, which come
            // from NET3_1 server templates.
            batch1Member5 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_4",
                ArtefactTemplateCode = "BI-SCRIB-FOLDER-EMPTY",
                ArtefactNameOverrideTemplate = "Pages",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member5);
            batch1Member5Member1 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member5.ArtefactSetTemplateBatchMemberCode}_1",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-HOST_CSHTML",
                ArtefactNameOverrideTemplate = "_Host.cshtml",
                EditDuringCreation = false
            };
            batch1Member5.Members.Add(batch1Member5Member1);
            batch1Member5Member2 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member5.ArtefactSetTemplateBatchMemberCode}_2",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-ERROR_CSHTML",
                ArtefactNameOverrideTemplate = "Error.cshtml",
                EditDuringCreation = false
            };
            batch1Member5.Members.Add(batch1Member5Member2);
            // The remaining members are files placed directly in the project, with suffixes _5
            // through _10, added in suffix order.
            batch1Member6 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_5",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-IMPORTS_RAZOR",
                ArtefactNameOverrideTemplate = "_Imports.razor",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member6);
            batch1Member7 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_6",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APP_RAZOR",
                ArtefactNameOverrideTemplate = "App.razor",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member7);
            batch1Member8 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_7",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_JSON",
                ArtefactNameOverrideTemplate = "appsettings.json",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member8);
            // This node reuses the same template code as appsettings.json. The two nodes differ
            // only in their name override and member code (_7 versus _8).
            batch1Member9 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_8",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_JSON",
                ArtefactNameOverrideTemplate = "appsettings.development.json",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member9);
            batch1Member10 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_9",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-PROGRAM",
                ArtefactNameOverrideTemplate = "Program",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member10);
            // This is the last direct child. Its variable number is 11 but its suffix is _10,
            // because the children's numbering starts at batch1Member2 with _1.
            batch1Member11 = new ArtefactSetTemplateBatchMemberDefinition
            {
                ArtefactSetTemplateBatchMemberCode = $"{batch1Member1.ArtefactSetTemplateBatchMemberCode}_10",
                ArtefactTemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-STARTUP",
                ArtefactNameOverrideTemplate = "Startup",
                EditDuringCreation = false
            };
            batch1Member1.Members.Add(batch1Member11);

            // The returned set has one batch, and all 21 member definitions sit in one tree rooted
            // at batch1Member1.
            return retVal;
        }
    }
}
