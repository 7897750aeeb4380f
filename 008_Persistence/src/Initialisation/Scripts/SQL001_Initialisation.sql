-- Upgrade 001: the upgrade history, the [Logging] schema and the UIRights role.
-- Each batch can be run again.
IF OBJECT_ID(N'dbo.UpgradeHistory', N'U') IS NULL
CREATE TABLE [dbo].[UpgradeHistory] (
    [UpgradeHistoryId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UpgradeReference] NVARCHAR(250) NOT NULL,
    [UpgradeOutcome] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL
);
GO
IF SCHEMA_ID(N'Logging') IS NULL
    EXEC(N'CREATE SCHEMA [Logging] AUTHORIZATION [dbo]');
GO
IF DATABASE_PRINCIPAL_ID(N'UIRights') IS NULL
    CREATE ROLE [UIRights] AUTHORIZATION [dbo];
GO
GRANT SELECT ON [dbo].[UpgradeHistory] TO [UIRights];
GO
