/*
 * Runs each service-registration extension on an empty ServiceCollection and inspects the
 * descriptors it adds. The repository scan must map the interface to its class as a scoped
 * service. The view-model scan must register the view model under its own type, also scoped.
 */
using CalneDor.Core.Systems.DataAccess;
using CalneDor.Persistence.MSSQL.DataAccess.Systems;
using CalneDor.UIOrchestration.Systems;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Core;

public class DiscoverServicesTests
{
	[Fact]
	public void AddMSSQLRepositories_RegistersEachRepositoryAsItsSimilarlyNamedInterface()
	{
		var services = new ServiceCollection();

		services.AddMSSQLRepositories();

		var registration = Assert.Single(services, s => s.ServiceType == typeof(ISystemRepository));
		Assert.Equal(typeof(SystemRepository), registration.ImplementationType);
		Assert.Equal(ServiceLifetime.Scoped, registration.Lifetime);
		// Guards against the concrete class being registered under its own type beside the
		// interface.
		Assert.DoesNotContain(services, s => s.ServiceType == typeof(SystemRepository));
	}

	[Fact]
	public void AddViewModels_RegistersEachViewModelOfUIOrchestrationAsItself()
	{
		var services = new ServiceCollection();

		services.AddViewModels();

		var registration = Assert.Single(services, s => s.ServiceType == typeof(ManageSystemsViewModel));
		Assert.Equal(ServiceLifetime.Scoped, registration.Lifetime);
		// Only view models from the same assembly as ManageSystemsViewModel may appear.
		Assert.DoesNotContain(services, s => s.ServiceType.Assembly != typeof(ManageSystemsViewModel).Assembly && s.ServiceType.Name.EndsWith("ViewModel"));
	}
}
