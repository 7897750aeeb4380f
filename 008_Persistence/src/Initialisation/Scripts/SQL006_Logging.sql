-- Upgrade 006: the application's log in the [Logging] schema, written in batches through table-valued parameters.
-- Each batch can be run again.
IF OBJECT_ID(N'[Logging].[LogEntry]', N'U') IS NULL
CREATE TABLE [Logging].[LogEntry] (
    [LogEntryId] BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LogEntryGuid] UNIQUEIDENTIFIER NOT NULL,
    [AppDomainName] NVARCHAR(250) NOT NULL,
    [LogSeverityId] TINYINT NOT NULL,
    [Message] NVARCHAR(250) NOT NULL,
    [DetailedMessage] NVARCHAR(4000) NOT NULL,
    [UserName] NVARCHAR(100) NOT NULL,
    [MachineName] NVARCHAR(100) NOT NULL,
    [CorrelationIdent] NVARCHAR(128) NOT NULL,
    [RaisedAt] DATETIME2 NOT NULL,
    CONSTRAINT [UQ_LogEntry_LogEntryGuid] UNIQUE ([LogEntryGuid])
);
GO
IF OBJECT_ID(N'[Logging].[LogEntryProperty]', N'U') IS NULL
CREATE TABLE [Logging].[LogEntryProperty] (
    [LogEntryPropertyId] BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LogEntryId] BIGINT NOT NULL,
    [Key] NVARCHAR(250) NOT NULL,
    [Value] NVARCHAR(4000) NOT NULL,
    CONSTRAINT [FK_LogEntryProperty_LogEntryId] FOREIGN KEY ([LogEntryId]) REFERENCES [Logging].[LogEntry] ([LogEntryId])
);
GO
-- Columns in the order of the DataTables LogEntryRepository builds.
IF TYPE_ID(N'[Logging].[LogEntries]') IS NULL
CREATE TYPE [Logging].[LogEntries] AS TABLE (
    [LogEntryGuid] UNIQUEIDENTIFIER NOT NULL,
    [AppDomainName] NVARCHAR(250) NOT NULL,
    [LogSeverityId] TINYINT NOT NULL,
    [Message] NVARCHAR(250) NOT NULL,
    [DetailedMessage] NVARCHAR(4000) NOT NULL,
    [UserName] NVARCHAR(100) NOT NULL,
    [MachineName] NVARCHAR(100) NOT NULL,
    [CorrelationIdent] NVARCHAR(128) NOT NULL,
    [RaisedAt] DATETIME2 NOT NULL
);
GO
IF TYPE_ID(N'[Logging].[LogEntryProperties]') IS NULL
CREATE TYPE [Logging].[LogEntryProperties] AS TABLE (
    [LogEntryGuid] UNIQUEIDENTIFIER NOT NULL,
    [Key] NVARCHAR(250) NOT NULL,
    [Value] NVARCHAR(4000) NOT NULL
);
GO
CREATE OR ALTER PROCEDURE [Logging].[spLogEntries_Insert]
    @LogEntries [Logging].[LogEntries] READONLY,
    @LogEntryProperties [Logging].[LogEntryProperties] READONLY,
    @RowsInserted INT OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        INSERT INTO [Logging].[LogEntry] ([LogEntryGuid], [AppDomainName], [LogSeverityId], [Message], [DetailedMessage], [UserName], [MachineName], [CorrelationIdent], [RaisedAt])
        SELECT [LogEntryGuid], [AppDomainName], [LogSeverityId], [Message], [DetailedMessage], [UserName], [MachineName], [CorrelationIdent], [RaisedAt]
        FROM @LogEntries;
        SET @RowsInserted = @@ROWCOUNT;
        INSERT INTO [Logging].[LogEntryProperty] ([LogEntryId], [Key], [Value])
        SELECT e.[LogEntryId], p.[Key], p.[Value]
        FROM @LogEntryProperties p
        INNER JOIN [Logging].[LogEntry] e ON e.[LogEntryGuid] = p.[LogEntryGuid];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
GRANT EXECUTE ON TYPE::[Logging].[LogEntries] TO [UIRights];
GRANT EXECUTE ON TYPE::[Logging].[LogEntryProperties] TO [UIRights];
GRANT EXECUTE ON [Logging].[spLogEntries_Insert] TO [UIRights];
GO
