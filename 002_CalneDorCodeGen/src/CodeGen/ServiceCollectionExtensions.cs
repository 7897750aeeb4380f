/*
 * Registers the code generation services with the dependency injection container. Every
 * registration is transient, so each resolution creates a new instance. Most registrations pair an
 * interface with its implementation, while the template factories and the export manager are
 * registered by their concrete type.
 */
using CalneDor.CodeGen;
using CalneDor.CodeGen.OutputWriters;
using CalneDor.CodeGen.Templating;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Templating.Export;
using CalneDor.CodeGen.Templating.TextRetrieval;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static void AddCodeGeneration(this IServiceCollection services)
        {
            services.AddTransient<IGenerationContextFactory, GenerationContextFactory>();
            services.AddTransient<IOutputWriter, FileOutputWriter>();
            // Its run counters are instance fields, so a transient registration gives each
            // resolution its own counters.
            services.AddTransient<IDesignVersionGenerationManager, DesignVersionGenerationManager>();
            // Must stay transient: the manager accumulates failure messages and keeps output
            // state, and the design version manager relies on resolving a new one for each
            // operation.
            services.AddTransient<IArtefactGenerationManager, ArtefactGenerationManager>();
            services.AddTransient<ILanguageDefinitionListCache, LanguageDefinitionListCache>();

            services.AddTransient<CodeGenTemplateSourceRegistrar>();
            services.AddTransient<ITemplateTextRetrieverFactory, TemplateTextRetrieverFactory>();
            services.AddTransient<IArtefactGenerationOperationFactory, ArtefactGenerationOperationFactory>();
            services.AddTransient<IArtefactGenerationOperationsFactory, ArtefactGenerationOperationsFactory>();
            services.AddTransient<IArtefactDefinitionFactory, ArtefactDefinitionFactory>();
            services.AddTransient<CodeGenTemplateExportManager>();
            services.AddTransient<ICodeGenTemplateExportBundleBuilder, CodeGenTemplateExportBundleBuilder>();
            services.AddTransient<ArtefactTemplateDefinitionFactory>();
            services.AddTransient<ArtefactTemplateCategoryDefinitionFactory>();
            services.AddTransient<ArtefactSetTemplateDefinitionFactory>();
            services.AddTransient<ArtefactSetTemplateCategoryDefinitionFactory>();
        }
    }
}
