/*
 * Defines the _Imports.razor template for the Blazor WebAssembly CSLA category, written as plain
 * UTF8, with one Namespace property taken from the ancestor by default.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;
using System.Collections.Generic;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.CSLA
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class ImportsRazor : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The WASM-CSLA segment separates it from the two Server ImportsRazor codes, which share
        /// the same artefact name.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-CSLA-IMPORTS_RAZOR";

        /// <summary>
        /// Each call creates a new definition and a new Properties list.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category resolves to WASM.CSLA.Category, code ITEMS-UI-BLAZOR-NET3_1-WASM-CSLA.
            // Sequence 2 follows Program.cs (1) in that category, so the order differs from the
            // Server category, where imports come before Program.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "_Imports.razor",
                ArtefactTemplateDescription = "A Blazor Imports Component, for Importing Namespaces",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.CSLA.Imports.razor.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "_Imports.razor",
                ArtefactSummaryTemplate = "A Blazor Imports component, used for importing namespaces",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 2,
                Properties = new List<ArtefactTemplatePropertyDefinition>()
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // No friendly name is set, so the editor has only ParameterName as a
                        // label. The default copies the ancestor's Namespace.
                        ParameterName = "Namespace",
                        ParameterDescription = "The namespace of the component",
                        EditorTypeCode = EditorTypeCodes.TEXTBOX,
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}"
                    }
                }
            };
        }
    }
}
