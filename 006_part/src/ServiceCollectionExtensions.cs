/*
 * Registers the OpenXml builder and DocumentGenerator as transient, so each resolve gets a fresh
 * builder that can be saved once.
 */
using CalneDor.DocGen.Core;
using CalneDor.DocGen.OpenXml;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static void AddOpenXmlDocumentGeneration(this IServiceCollection services)
        {
            services.AddTransient<IDocumentBuilder, DocumentBuilder>();
            services.AddTransient<DocumentGenerator>();
        }
    }
}
