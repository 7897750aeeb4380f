/*
 * Registers the core services with the dependency injection container in one call, and returns the
 * same collection so registrations can be chained.
 */
using CalneDor.Core.CodeGen;
using CalneDor.Core.CodeGen.BehaviourCalculators;
using CalneDor.Core.Configuration;
using CalneDor.Core.Initialisation;
using CalneDor.Core.Templating;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddCalneDorCore(this IServiceCollection services)
        {
            services.AddTransient<IConfigurationPersister, FileConfigurationPersister>();
            // This is the only singleton here: every consumer shares one AppConfigurationManager,
            // while each other type gives a new instance per resolution.
            services.AddSingleton<AppConfigurationManager>();

            services.AddTransient<DatastoreUpgradeManager>();
            services.AddTransient<ArtefactTemplateCategoryLookup>();
            services.AddTransient<ArtefactSetTemplateCategoryLookup>();
            services.AddTransient<ArtefactTemplateLookup>();
            services.AddTransient<ArtefactTemplateHelperTypeLookup>();
            services.AddTransient<DatabaseInitialiser>();

            services.AddTransient<IBehaviourCalculatorFactory, BehaviourCalculatorFactory>();
            services.AddTransient<DataStructureDefinitionCache>();
            services.AddTransient<IDataStructureDefinitionFactory, DataStructureDefinitionFactory>();
            services.AddTransient<IArtefactTemplateSummaryInfoCache, ArtefactTemplateSummaryInfoCache>();

            return services;
        }
    }
}
