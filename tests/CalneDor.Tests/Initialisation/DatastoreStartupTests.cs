/*
 * Covers datastore start-up. Connection details are saved through the configure view model, and
 * the InitialiseDatastore page routes to whichever step comes next. Upgrade scripts are applied
 * through the upgrades page and the upgrade manager, and a failed connection shows the reconfigure
 * page. Each test initialises the configuration manager before using it and gets connection
 * strings from TestDatastore by database name. Navigation is checked by the end of
 * NavigationManager.Uri after a render, save or click.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Initialisation;
using CalneDor.Core.Configuration;
using CalneDor.Core.Initialisation;
using CalneDor.Persistence.MSSQL.DataAccess.Initialisation;
using CalneDor.UIOrchestration.Initialisation;
using Microsoft.AspNetCore.Components;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Initialisation;

public class DatastoreStartupTests
{
	[Fact]
	public async Task ConfigureDatastore_SavesATestedConnectionAndRefusesAMissingDatabase()
	{
		using var context = TestEnvironment.CreateContext();
		var databaseName = TestDatastore.CreateDatabase("configure");
		var configuration = context.Services.GetRequiredService<AppConfigurationManager>();
		configuration.Initialise();
		var viewModel = context.Services.GetRequiredService<ConfigureDatastoreViewModel>();
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		viewModel.ServerName = TestDatastore.ServerName;
		// The extra character names a database that was never created, so the first save must fail
		// to connect and leave the datastore unconfigured.
		viewModel.DatabaseName = databaseName + "x";
		await viewModel.SaveConfigurationAsync();

		Assert.Contains(viewModel.ErrorMessages, m => m.StartsWith("Unable to connect"));
		Assert.False(configuration.IsDatastoreConfigured());

		viewModel.DatabaseName = databaseName;
		await viewModel.SaveConfigurationAsync();

		Assert.Empty(viewModel.ErrorMessages);
		// A successful save moves on to datastore initialisation and writes the database name into
		// the configuration file under the test root.
		Assert.EndsWith("/initialisation/InitialiseDatastore", navigation.Uri);
		var saved = File.ReadAllText(Path.Combine(TestEnvironment.Root, "config", "CalneDor", "appconfiguration.json"));
		Assert.Contains(databaseName, saved);
	}

	[Fact]
	public async Task InitialiseDatastore_RoutesToTheFirstStepStillToDo()
	{
		using var context = TestEnvironment.CreateContext();
		var configuration = context.Services.GetRequiredService<AppConfigurationManager>();
		var navigation = context.Services.GetRequiredService<NavigationManager>();
		configuration.Initialise();

		// Before any connection string is set, the page routes to ConfigureDatastore.
		context.Render<InitialiseDatastore>();
		Assert.EndsWith("/initialisation/ConfigureDatastore", navigation.Uri);

		// This test never creates a database with this name, so the connection fails and the page
		// routes to ReconfigureDatastore.
		configuration.SetConnectionString(TestDatastore.ConnectionString("missing"));
		context.Render<InitialiseDatastore>();
		Assert.EndsWith("/initialisation/ReconfigureDatastore", navigation.Uri);

		var databaseName = TestDatastore.CreateDatabase("initialise");
		configuration.SetConnectionString(TestDatastore.ConnectionString(databaseName));
		// A created but not yet upgraded database routes to UpgradeDatastore. That redirect
		// arrives after the first render, so the test waits for it.
		context.Render<InitialiseDatastore>().WaitForAssertion(() => Assert.EndsWith("/initialisation/UpgradeDatastore", navigation.Uri));

		await TestDatastore.CreateUpgradedAsync(context.Services, "initialised");
		// Once a database has been upgraded, the next step is registering code generation
		// templates.
		context.Render<InitialiseDatastore>().WaitForAssertion(() => Assert.EndsWith("/initialisation/RegisterCodeGenTemplates", navigation.Uri));
	}

	[Fact]
	public async Task UpgradeDatastore_AppliesEveryScriptOnceAndRecordsIt()
	{
		using var context = TestEnvironment.CreateContext();
		var databaseName = TestDatastore.CreateDatabase("upgrade");
		var configuration = context.Services.GetRequiredService<AppConfigurationManager>();
		configuration.Initialise();
		configuration.SetConnectionString(TestDatastore.ConnectionString(databaseName));
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		var page = context.Render<ManageDatastoreUpgrades>();
		page.WaitForAssertion(() => Assert.Contains("Datastore Upgrades Required", page.Markup));
		// The first button opens the connection form. A wrong database name must be refused before
		// the correct one is submitted.
		page.Find("button").Click();
		page.Find("#ServerName").Change(TestDatastore.ServerName);
		page.Find("#DatabaseName").Change("missing");
		page.Find("form").Submit();
		page.WaitForAssertion(() => Assert.Contains("The details provided do not allow connection to the data store!", page.Markup));
		page.Find("#DatabaseName").Change(databaseName);
		page.Find("form").Submit();

		// Applying every script can take longer than the default wait, so the limit here is 30
		// seconds.
		page.WaitForAssertion(() => Assert.Contains("Datastore Upgrades Complete", page.Markup), TimeSpan.FromSeconds(30));
		var history = await UpgradeHistoryList.GetUpgradeHistoryListAsync();
		var available = await new AvailableUpgradeRepository().FetchListAsync();
		// The history must match the available upgrades one for one and in the same order, so no
		// script was skipped or repeated.
		Assert.Equal(available.Select(u => u.UpgradeReference), history.Select(h => h.UpgradeReference));
		Assert.All(history, h => Assert.Equal((int)UpgradeOutcomes.Success, h.UpgradeOutcome));

		// With nothing left to apply, the page sends the user back to InitialiseDatastore.
		context.Render<ManageDatastoreUpgrades>();
		Assert.EndsWith("/initialisation/InitialiseDatastore", navigation.Uri);
	}

	[Fact]
	public async Task UpgradeDatastore_AFailingBatchIsReportedWithItsLineNumber()
	{
		using var context = TestEnvironment.CreateContext();
		var databaseName = TestDatastore.CreateDatabase("failing");
		var configuration = context.Services.GetRequiredService<AppConfigurationManager>();
		configuration.Initialise();
		configuration.SetConnectionString(TestDatastore.ConnectionString(databaseName));
		// An object already holds the name of the table the first script creates.
		using (var sqlite = new SqliteConnection($"Data Source={Path.Combine(TestEnvironment.Root, "data", "CalneDor", "SqlData", TestDatastore.ServerName, databaseName.ToLowerInvariant() + ".db")}"))
		{
			// The SQLite file path is built from the test root, the server name and the lowercased
			// database name; the view is created in that file before any upgrade runs.
			sqlite.Open();
			using var command = sqlite.CreateCommand();
			command.CommandText = "CREATE VIEW UpgradeHistory AS SELECT 1 AS One";
			command.ExecuteNonQuery();
		}

		var upgradeManager = context.Services.GetRequiredService<DatastoreUpgradeManager>();
		await upgradeManager.Initialise();
		var outcome = await upgradeManager.PerformUpgradesAsync(TestDatastore.ConnectionString(databaseName));

		Assert.Equal(UpgradeOutcomes.Failure, outcome);
		// The result message must name the failing script and the line where the failing batch
		// starts.
		Assert.Contains(upgradeManager.UpgradeResults, r => r.Contains("SQL001_Initialisation, batch at line 1"));
	}

	[Fact]
	public void ReconfigureDatastore_ExplainsTheFailureAndOffersToReconfigure()
	{
		using var context = TestEnvironment.CreateContext();
		var configuration = context.Services.GetRequiredService<AppConfigurationManager>();
		configuration.Initialise();
		configuration.SetConnectionString(TestDatastore.ConnectionString("missing"));
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		context.Render<ReconfigureDatastore>();
		// The page is rendered twice, and only the second render is checked for exactly one
		// start-up error.
		var page = context.Render<ReconfigureDatastore>();
		Assert.Contains("Failed to connect to the data store", Assert.Single(page.FindAll(".startupError")).TextContent);

		// The first button on the page must lead back to ConfigureDatastore.
		page.Find("button").Click();
		Assert.EndsWith("/initialisation/ConfigureDatastore", navigation.Uri);
	}
}
