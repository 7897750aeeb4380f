/*
 * Defines the _Host.cshtml template for the Blazor Server CSLA category, with one Namespace
 * property that defaults to the ancestor's Namespace. The output is written with a byte order mark
 * (UTF8BOM), like the other .cshtml and .cs templates here, while the .razor and .json ones use
 * plain UTF8.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;
using System.Collections.Generic;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.CSLA
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class HostCshtml : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Another template in the Server category also has the name _Host.cshtml; this code, with
        /// its -CSLA segment, and the CSLA path keep the two definitions apart.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-HOST_CSHTML";

        /// <summary>
        /// Builds a new definition, with its own Properties list, on every call.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category resolves to Server.CSLA.Category, code ITEMS-UI-BLAZOR-NET3_1-SERVER-CSLA.
            // Sequence 1 puts this page ahead of its code-behind (2) in that category.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "_Host.cshtml",
                ArtefactTemplateDescription = "A Blazor Host Page",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.CSLA.Host.cshtml.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "_Host.cshtml",
                ArtefactSummaryTemplate = "A Razor page, used to host a Blazor application",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8BOM,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 1,
                Properties = new List<ArtefactTemplatePropertyDefinition>()
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // The default template copies the Namespace property of an ancestor, so
                        // the generated page's namespace follows the enclosing project unless the
                        // user edits the textbox.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = EditorTypeCodes.TEXTBOX
                    }
                }
            };
        }
    }
}
