using System.Runtime.CompilerServices;
using Bunit;
using CalneDor.Blazor;
using CalneDor.Core.Languages;
using Csla.Configuration;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;

// Tests share the signed-in user and the data portal's services.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalneDor.Tests;

/// <summary>
/// Points the program's per-user folders at a temporary folder, and builds
/// component contexts with the program's own service registration.
/// </summary>
public static class TestEnvironment
{
	public static string Root { get; private set; } = "";

	[ModuleInitializer]
	public static void Initialise()
	{
		Root = Path.Combine(Path.GetTempPath(), "calnedor-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Root, "config")).FullName);
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Root, "data")).FullName);
		Environment.SetEnvironmentVariable("TMPDIR", Directory.CreateDirectory(Path.Combine(Root, "tmp")).FullName);
	}

	/// <summary>
	/// A component context over the program's own services, with a new, empty configuration.
	/// </summary>
	public static BunitContext CreateContext()
	{
		var configurationFolder = Path.Combine(Root, "config", "CalneDor");
		if (Directory.Exists(configurationFolder))
		{
			Directory.Delete(configurationFolder, true);
		}

		// As at a new start of the program.
		LanguageList.ClearCacheAsync();
		var context = new BunitContext();
		new Startup().ConfigureServices(context.Services);
		context.Services.AddSingleton<NavigationManager>(services => services.GetRequiredService<BunitNavigationManager>());
		// What the web host hands the program.
		var environment = new HostEnvironment();
		context.Services.AddSingleton<IHostEnvironment>(environment);
		context.Services.AddSingleton<IWebHostEnvironment>(environment);
		context.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
		// What the program's Configure does.
		context.Services.UseCsla();
		LocalUserSignIn.SignIn();
		return context;
	}

	private class HostEnvironment : IWebHostEnvironment
	{
		public string EnvironmentName { get; set; } = Environments.Production;
		public string ApplicationName { get; set; } = "CalneDor.Blazor";
		public string ContentRootPath { get; set; } = AppContext.BaseDirectory;
		public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
		public string WebRootPath { get; set; } = AppContext.BaseDirectory;
		public IFileProvider WebRootFileProvider { get; set; } = new NullFileProvider();
	}
}
