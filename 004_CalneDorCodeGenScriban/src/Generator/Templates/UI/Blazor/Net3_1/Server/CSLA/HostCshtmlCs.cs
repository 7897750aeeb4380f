/*
 * Defines the _Host.cshtml.cs code-behind template for the Blazor Server CSLA category. It mirrors
 * HostCshtml, with the same Namespace property and the same UTF8BOM encoding, but uses a different
 * path and code.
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
    internal class HostCshtmlCs : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Ends in HOST_CSHTML_CS, so it stays distinct from the CSLA HostCshtml code, which ends
        /// in HOST_CSHTML.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-CSLA-HOST_CSHTML_CS";

        /// <summary>
        /// Returns a new definition, Properties list included, each time it is called.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // The path segment "Host.cshtmlcs" has no dot before "cs", unlike the artefact name
            // "_Host.cshtml.cs". The output name is "<OutputFolder>\_Host.cshtml.cs", with no
            // extension added.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "_Host.cshtml.cs",
                ArtefactTemplateDescription = "The code-behind model for a Blazor Host Page",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.CSLA.Host.cshtmlcs.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "_Host.cshtml.cs",
                ArtefactSummaryTemplate = "A Razor page model for the hosting page",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8BOM,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 2,
                Properties = new List<ArtefactTemplatePropertyDefinition>()
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // Defaults to the ancestor's Namespace, so the page model and _Host.cshtml
                        // get the same namespace unless one of them is edited.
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
