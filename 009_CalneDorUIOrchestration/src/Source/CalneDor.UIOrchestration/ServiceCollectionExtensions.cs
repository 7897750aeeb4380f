using CalneDor.BaseUtils.ServiceDiscovery;

namespace Microsoft.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
	public static void AddViewModels(this IServiceCollection services)
	{
		services.AddTransient<CalneDor.UIOrchestration.INavigator, CalneDor.UIOrchestration.Navigation.Navigator>();

		// Scoped view models which have not yet been discovered
		services.AddScoped<CalneDor.UIOrchestration.Design.DesignState>();

		// Scoped view models
		DiscoverServices
			.FromThisAssembly()
			.Where(type => type.Name.EndsWith("ViewModel"))
			.AndRegisterTo(services);

		// Singleton objects
		services.AddSingleton<CalneDor.UIOrchestration.General.IExceptionHandler, CalneDor.UIOrchestration.General.ExceptionHandler>();
	}
}
