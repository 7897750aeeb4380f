using CalneDor.Core.Configuration;
using CalneDor.UIOrchestration;
using Csla.Configuration;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace CalneDor.Blazor
{
	public class Startup
	{
		public void ConfigureServices(IServiceCollection services)
		{
			services.AddRazorPages();
			services.AddServerSideBlazor();

			// Until Core and UIOrchestration register themselves (AddCalneDorCore, AddViewModels).
			services.AddTransient<IConfigurationPersister, FileConfigurationPersister>();
			services.AddSingleton<AppConfigurationManager>();
			services.AddScoped<AppViewModel>();
		}

		public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
		{
			if (env.IsDevelopment())
			{
				app.UseDeveloperExceptionPage();
			}

			// The business objects' data portal takes its services from here; the local user is signed in.
			app.ApplicationServices.UseCsla();
			LocalUserSignIn.SignIn();

			app.UseStaticFiles();
			app.UseRouting();
			app.UseEndpoints(endpoints =>
			{
				endpoints.MapBlazorHub();
				endpoints.MapFallbackToPage("/_Host");
			});
		}
	}
}
