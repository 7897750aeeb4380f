using System.Data.SqlClient;
using CalneDor.Core.Configuration;
using CalneDor.Core.Initialisation;
using Microsoft.Extensions.DependencyInjection;

namespace CalneDor.Tests;

/// <summary>
/// Databases for tests, made as a database administrator would make them, and brought up to date
/// through the program's own upgrade.
/// </summary>
public static class TestDatastore
{
	public const string ServerName = "testserver";

	public static string ConnectionString(string databaseName) =>
		new SqlConnectionStringBuilder { DataSource = ServerName, InitialCatalog = databaseName, IntegratedSecurity = true }.ConnectionString;

	/// <summary>
	/// Creates an empty database with a name of its own.
	/// </summary>
	public static string CreateDatabase(string prefix)
	{
		var databaseName = prefix + Guid.NewGuid().ToString("N")[..8];
		using var connection = new SqlConnection(ConnectionString("master"));
		connection.Open();
		using var command = connection.CreateCommand();
		command.CommandText = $"CREATE DATABASE [{databaseName}]";
		command.ExecuteNonQuery();
		return databaseName;
	}

	/// <summary>
	/// Creates a database, configures the program to use it and applies every upgrade.
	/// </summary>
	public static async Task<string> CreateUpgradedAsync(IServiceProvider services, string prefix)
	{
		var databaseName = CreateDatabase(prefix);
		var configuration = services.GetRequiredService<AppConfigurationManager>();
		configuration.Initialise();
		configuration.SetConnectionString(ConnectionString(databaseName));

		var upgradeManager = services.GetRequiredService<DatastoreUpgradeManager>();
		await upgradeManager.Initialise();
		var outcome = await upgradeManager.PerformUpgradesAsync(ConnectionString(databaseName));
		if (outcome != UpgradeOutcomes.Success)
		{
			throw new InvalidOperationException(string.Join(Environment.NewLine, upgradeManager.UpgradeResults));
		}

		return databaseName;
	}
}
