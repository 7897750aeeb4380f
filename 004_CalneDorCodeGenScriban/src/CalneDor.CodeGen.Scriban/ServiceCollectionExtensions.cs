using CalneDor.CodeGen;
using CalneDor.CodeGen.Scriban;

namespace Microsoft.Extensions.DependencyInjection
{
    /// <summary>
    /// Extensions on IServiceCollection for Scriban code generator related components
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers Scriban code generation type(s)
        /// </summary>
        /// <param name="serviceCollection"></param>
        public static void AddScriban(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddTransient<ICodeGeneratorFactory, ScribanCodeGeneratorFactory>();
        }
    }
}
