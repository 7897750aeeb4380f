/*
 * Registers LogEntryRepository as a transient ILogEntryRepository, so each resolution creates a
 * new instance.
 */
using CalneDor.Logging.Core.DataAccess;
using CalneDor.Logging.Persistence.MSSQL.DataAccess;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static void AddLoggingMSSQLRepositories(this IServiceCollection services)
        {
            services.AddTransient<ILogEntryRepository, LogEntryRepository>();
        }
    }
}
