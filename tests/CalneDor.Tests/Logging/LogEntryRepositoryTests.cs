/*
 * Checks the log entry repository against an upgraded test database. A batch of entries with
 * key/value properties is written through the repository, and row counts are read back with plain
 * SqlClient queries. The second test replaces the insert procedure with one that reports zero rows
 * inserted, and expects the repository to reject the batch with an exception.
 */
using System.Data.SqlClient;
using CalneDor.Logging.Core;
using CalneDor.Logging.Core.DataAccess;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Logging;

public class LogEntryRepositoryTests
{
	[Fact]
	public async Task WriteLogEntries_WritesEachEntryWithItsProperties()
	{
		using var context = TestEnvironment.CreateContext();
		var connectionString = TestDatastore.ConnectionString(await TestDatastore.CreateUpgradedAsync(context.Services, "logging"));
		var repository = context.Services.GetRequiredService<ILogEntryRepository>();

		// Two entries are written, one of them with a single property, so two entry rows and one
		// property row are expected.
		var written = await repository.WriteLogEntriesAsync(connectionString, [Entry("Started", ("Version", "1.0")), Entry("Stopped")]);

		Assert.True(written);
		Assert.Equal(2L, Count(connectionString, "[Logging].[LogEntry]"));
		Assert.Equal(1L, Count(connectionString, "[Logging].[LogEntryProperty]"));
	}

	[Fact]
	public async Task WriteLogEntries_ACountThatDoesNotMatchTheBatchIsReported()
	{
		using var context = TestEnvironment.CreateContext();
		var connectionString = TestDatastore.ConnectionString(await TestDatastore.CreateUpgradedAsync(context.Services, "loggingcount"));
		// A datastore whose procedure inserts nothing.
		Execute(connectionString, "CREATE OR ALTER PROCEDURE [Logging].[spLogEntries_Insert] @LogEntries [Logging].[LogEntries] READONLY, @LogEntryProperties [Logging].[LogEntryProperties] READONLY, @RowsInserted INT OUTPUT AS BEGIN SET NOCOUNT ON; SET @RowsInserted = 0; RETURN 0; END");
		var repository = context.Services.GetRequiredService<ILogEntryRepository>();

		// ThrowsAsync<Exception> passes only when the thrown type is exactly Exception, not a
		// subclass of it.
		var failure = await Assert.ThrowsAsync<Exception>(() => repository.WriteLogEntriesAsync(connectionString, [Entry("Started")]));

		Assert.Equal("Incorrect number of rows inserted! Batch not written!", failure.Message);
	}

	/// <summary>
	/// Each entry gets a new correlation id and the current time. Severity, user, machine and app
	/// domain are fixed test values.
	/// </summary>
	private static LogEntry Entry(string message, params (string Key, string Value)[] properties) => new()
	{
		AppDomainName = "CalneDor",
		LogSeverityId = 2,
		Message = message,
		UserName = "tester",
		MachineName = "machine",
		CorrelationIdent = Guid.NewGuid().ToString(),
		RaisedAt = DateTime.Now,
		Properties = properties.Select(p => new LogEntryProperty { Key = p.Key, Value = p.Value }).ToList()
	};

	/// <summary>
	/// COUNT is cast to BIGINT so ExecuteScalar returns a boxed long that can equal 2L or 1L. The
	/// table name is placed straight into the SQL text, so callers pass bracketed names.
	/// </summary>
	private static object Count(string connectionString, string table)
	{
		using var connection = new SqlConnection(connectionString);
		connection.Open();
		using var command = connection.CreateCommand();
		command.CommandText = $"SELECT CAST(COUNT(*) AS BIGINT) FROM {table}";
		return command.ExecuteScalar();
	}

	/// <summary>
	/// Runs one statement on its own connection; here it replaces the insert procedure.
	/// </summary>
	private static void Execute(string connectionString, string sql)
	{
		using var connection = new SqlConnection(connectionString);
		connection.Open();
		using var command = connection.CreateCommand();
		command.CommandText = sql;
		command.ExecuteNonQuery();
	}
}
