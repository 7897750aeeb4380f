/*
 * Registers the MSSQL data-access services: discovered repository types, the connection-string
 * lookup those repositories take in their constructors, and two initialisation helpers. The
 * explicitly added services are transient, so each resolution gets a new instance. The same
 * collection is returned so calls can chain.
 */
using CalneDor.BaseUtils.ServiceDiscovery;
using CalneDor.Persistence.MSSQL.DataAccess;
using CalneDor.Persistence.MSSQL.DataAccess.Initialisation;
using CalneDor.Core.Initialisation;
using CalneDor.Core.Initialisation.DataAccess;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddMSSQLRepositories(this IServiceCollection services)
        {
            // Only types in this assembly whose names end in "Repository" are passed to the
            // discovery helper for registration.
            DiscoverServices.FromThisAssembly()
                .Where(t => t.Name.EndsWith("Repository"))
                .AsSimilarlyNamedInterface()
                .AndRegisterTo(services);

            // This support class is required
            services.AddTransient<ConnectionAddressManager>();
            
            services.AddTransient<IConnectionStringEdit, ConnectionStringEdit>();
            services.AddTransient<IDatastorePermissionsExplanation, DatastorePermissionsExplanation>();
                
            return services;
        }
    }
}
