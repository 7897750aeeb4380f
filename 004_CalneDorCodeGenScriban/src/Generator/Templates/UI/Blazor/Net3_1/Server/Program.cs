/*
 * Defines the Program.cs template for the Blazor Server category. The artefact is named "Program",
 * the output template appends ".cs", and one Namespace property defaults to the ancestor's value.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;
using System.Collections.Generic;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class Program : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Becomes ArtefactTemplateCode; it differs from the WASM CSLA Program code by its SERVER
        /// segment and its lack of -CSLA.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-PROGRAM";

        /// <summary>
        /// Builds a new definition and Properties list on every call.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // The name template gives "Program" and the output template appends ".cs", so the file
            // is "<OutputFolder>\Program.cs". Sequence 7 comes just before Startup (8) in the
            // Server category.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Program.cs",
                ArtefactTemplateDescription = "Program.cs, for Bootstrapping and Initialisation",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.Program.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "Program",
                ArtefactSummaryTemplate = "A C# class, used for bootstrapping a web app",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                OutputEncodingCode = OutputEncodingCodes.UTF8BOM,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 7,
                Properties = new List<ArtefactTemplatePropertyDefinition>()
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // Defaults to the ancestor's Namespace, which gives the generated class
                        // the same namespace as its parent unless the value is edited.
                        ParameterName = "Namespace",
                        ParameterDescription = "The namespace of the class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = EditorTypeCodes.TEXTBOX
                    }
                }
            };
        }
    }
}
