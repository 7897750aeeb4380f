/*
 * Registers Razor Pages, server-side Blazor and the application's data, logging, view model, code
 * generation, Scriban and Open XML services. It then sets up the CSLA context and exception
 * handling before the request pipeline and endpoints.
 */
using CalneDor.UIOrchestration.General;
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

			services.AddCalneDorCore();
			services.AddMSSQLRepositories();
			services.AddLoggingMSSQLRepositories();
			services.AddViewModels();
			services.AddCodeGeneration();
			services.AddScriban();
			services.AddOpenXmlDocumentGeneration();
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
			// Takes the built service provider, which exists only once ConfigureServices has
			// finished.
			ExceptionHandlerFactory.Initialize(app.ApplicationServices);

			app.UseStaticFiles();
			app.UseRouting();
			app.UseEndpoints(endpoints =>
			{
				endpoints.MapBlazorHub();
				// Any route not matched otherwise is served by the _Host page.
				endpoints.MapFallbackToPage("/_Host");
			});
		}
	}
}
