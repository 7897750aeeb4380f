using CalneDor.BaseUtils.ServiceDiscovery;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Core;

public interface IDiscoverableSampleRepository { }

public class DiscoverableSampleRepository : IDiscoverableSampleRepository { }

public abstract class AbstractSampleRepository : IDiscoverableSampleRepository { }

public class DiscoverServicesTests
{
	[Fact]
	public void DiscoverServices_RegistersConcreteClassesOfTheCallingAssemblyAsTheirSimilarlyNamedInterface()
	{
		var services = new ServiceCollection();

		DiscoverServices.FromThisAssembly()
			.Where(t => t.Name.EndsWith("SampleRepository"))
			.AsSimilarlyNamedInterface()
			.AndRegisterTo(services);

		var registration = Assert.Single(services);
		Assert.Equal(typeof(IDiscoverableSampleRepository), registration.ServiceType);
		Assert.Equal(typeof(DiscoverableSampleRepository), registration.ImplementationType);
		Assert.Equal(ServiceLifetime.Scoped, registration.Lifetime);
	}

	[Fact]
	public void DiscoverServices_WithoutInterface_RegistersTheClassItself()
	{
		var services = new ServiceCollection();

		DiscoverServices.FromThisAssembly()
			.Where(t => t.Name == nameof(DiscoverServicesTests))
			.AndRegisterTo(services);

		Assert.Equal(typeof(DiscoverServicesTests), Assert.Single(services).ServiceType);
	}
}
