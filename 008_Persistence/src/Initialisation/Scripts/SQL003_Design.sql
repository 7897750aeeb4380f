-- Upgrade 003: designs, their versions, tags and the versions' declarations, risks and supporting references.
-- Each batch can be run again.
IF OBJECT_ID(N'[dbo].[Design]', N'U') IS NULL
CREATE TABLE [dbo].[Design] (
    [DesignId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignName] NVARCHAR(100) NOT NULL,
    [SystemId] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_Design_SystemId] FOREIGN KEY ([SystemId]) REFERENCES [dbo].[System] ([SystemId])
);
GO
IF OBJECT_ID(N'[dbo].[DesignVersion]', N'U') IS NULL
CREATE TABLE [dbo].[DesignVersion] (
    [DesignVersionId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignId] INT NOT NULL,
    [MajorVersion] INT NOT NULL,
    [MinorVersion] INT NOT NULL,
    [CreationReason] NVARCHAR(150) NULL,
    [DesignVersionStatusId] SMALLINT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_DesignVersion_DesignId] FOREIGN KEY ([DesignId]) REFERENCES [dbo].[Design] ([DesignId]),
    CONSTRAINT [FK_DesignVersion_DesignVersionStatusId] FOREIGN KEY ([DesignVersionStatusId]) REFERENCES [dbo].[DesignVersionStatus] ([DesignVersionStatusId])
);
GO
IF OBJECT_ID(N'[dbo].[TagType]', N'U') IS NULL
CREATE TABLE [dbo].[TagType] (
    [TagTypeId] SMALLINT NOT NULL PRIMARY KEY,
    [TagTypeCode] NVARCHAR(50) NOT NULL,
    [TagTypeName] NVARCHAR(100) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[Tag]', N'U') IS NULL
CREATE TABLE [dbo].[Tag] (
    [TagId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TagName] NVARCHAR(100) NOT NULL,
    [TagTypeId] SMALLINT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_Tag_TagTypeId] FOREIGN KEY ([TagTypeId]) REFERENCES [dbo].[TagType] ([TagTypeId])
);
GO
IF OBJECT_ID(N'[dbo].[DesignTag]', N'U') IS NULL
CREATE TABLE [dbo].[DesignTag] (
    [DesignTagId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignId] INT NOT NULL,
    [TagId] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_DesignTag_DesignId] FOREIGN KEY ([DesignId]) REFERENCES [dbo].[Design] ([DesignId]) ON DELETE CASCADE,
    CONSTRAINT [FK_DesignTag_TagId] FOREIGN KEY ([TagId]) REFERENCES [dbo].[Tag] ([TagId])
);
GO
IF OBJECT_ID(N'[dbo].[DeclarationType]', N'U') IS NULL
CREATE TABLE [dbo].[DeclarationType] (
    [DeclarationTypeId] SMALLINT NOT NULL PRIMARY KEY,
    [DeclarationTypeCode] NVARCHAR(50) NOT NULL,
    [DeclarationTypeName] NVARCHAR(100) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[Declaration]', N'U') IS NULL
CREATE TABLE [dbo].[Declaration] (
    [DeclarationId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignVersionId] INT NOT NULL,
    [DeclarationTypeId] SMALLINT NOT NULL,
    [DeclarationText] NVARCHAR(MAX) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_Declaration_DesignVersionId] FOREIGN KEY ([DesignVersionId]) REFERENCES [dbo].[DesignVersion] ([DesignVersionId]),
    CONSTRAINT [FK_Declaration_DeclarationTypeId] FOREIGN KEY ([DeclarationTypeId]) REFERENCES [dbo].[DeclarationType] ([DeclarationTypeId])
);
GO
IF OBJECT_ID(N'[dbo].[RiskDeclaration]', N'U') IS NULL
CREATE TABLE [dbo].[RiskDeclaration] (
    [RiskDeclarationId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignVersionId] INT NOT NULL,
    [RiskTitle] NVARCHAR(250) NOT NULL,
    [RiskDescription] NVARCHAR(MAX) NOT NULL,
    [MitigationDescription] NVARCHAR(MAX) NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_RiskDeclaration_DesignVersionId] FOREIGN KEY ([DesignVersionId]) REFERENCES [dbo].[DesignVersion] ([DesignVersionId])
);
GO
IF OBJECT_ID(N'[dbo].[SupportingReference]', N'U') IS NULL
CREATE TABLE [dbo].[SupportingReference] (
    [SupportingReferenceId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignVersionId] INT NOT NULL,
    [SupportingReferenceDescription] NVARCHAR(200) NOT NULL,
    [SupportingReferenceLink] NVARCHAR(1000) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_SupportingReference_DesignVersionId] FOREIGN KEY ([DesignVersionId]) REFERENCES [dbo].[DesignVersion] ([DesignVersionId])
);
GO
-- The DeclarationTypes enum.
IF NOT EXISTS (SELECT 1 FROM [dbo].[DeclarationType])
    INSERT INTO [dbo].[DeclarationType] ([DeclarationTypeId], [DeclarationTypeCode], [DeclarationTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (1, N'Requirements', N'Requirements', GETDATE(), N'CalneDor', GETDATE(), N'CalneDor'),
        (11, N'Authentication', N'Authentication', GETDATE(), N'CalneDor', GETDATE(), N'CalneDor'),
        (12, N'Authorisation', N'Authorisation', GETDATE(), N'CalneDor', GETDATE(), N'CalneDor'),
        (21, N'SecurityCategorisation', N'Security categorisation', GETDATE(), N'CalneDor', GETDATE(), N'CalneDor'),
        (31, N'DataRetentionPolicy', N'Data retention policy', GETDATE(), N'CalneDor', GETDATE(), N'CalneDor');
GO
-- A null or 0 status lists every design of the system, otherwise the designs whose latest version has that status.
CREATE OR ALTER PROCEDURE [dbo].[spDesignList_Fetch]
    @SystemId INT,
    @DesignVersionStatusId SMALLINT = NULL
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT d.[DesignId], d.[DesignName], d.[SystemId], d.[CreatedAt], d.[CreatedBy], d.[UpdatedAt], d.[UpdatedBy]
        FROM [dbo].[Design] d
        WHERE d.[SystemId] = @SystemId
            AND (ISNULL(@DesignVersionStatusId, 0) = 0
                OR EXISTS (SELECT 1 FROM [dbo].[DesignVersion] dv
                    WHERE dv.[DesignId] = d.[DesignId] AND dv.[DesignVersionStatusId] = @DesignVersionStatusId
                        AND dv.[DesignVersionId] = (SELECT MAX(lv.[DesignVersionId]) FROM [dbo].[DesignVersion] lv WHERE lv.[DesignId] = d.[DesignId])))
        ORDER BY d.[DesignName];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesign_Fetch]
    @DesignId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT d.[DesignId], d.[DesignName], d.[SystemId], d.[CreatedAt], d.[CreatedBy], d.[UpdatedAt], d.[UpdatedBy],
            ISNULL((SELECT MAX(dv.[DesignVersionId]) FROM [dbo].[DesignVersion] dv WHERE dv.[DesignId] = d.[DesignId]), 0) AS LatestDesignVersionId
        FROM [dbo].[Design] d
        WHERE d.[DesignId] = @DesignId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesign_Insert]
    @DesignId INT OUTPUT,
    @DesignName NVARCHAR(100),
    @SystemId INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[Design] ([DesignName], [SystemId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignName, @SystemId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DesignId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesign_Update]
    @DesignId INT OUTPUT,
    @DesignName NVARCHAR(100),
    @SystemId INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[Design] WHERE [DesignId] = @DesignId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[Design]
        SET [DesignName] = @DesignName, [SystemId] = @SystemId, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [DesignId] = @DesignId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesign_Delete]
    @DesignId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[Design] WHERE [DesignId] = @DesignId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
-- Oldest first: the last row is the newest version.
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionList_Fetch]
    @DesignId INT,
    @DesignVersionStatusId SMALLINT = NULL
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DesignVersionId], [DesignId], [MajorVersion], [MinorVersion], [CreationReason], [DesignVersionStatusId], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DesignVersion]
        WHERE [DesignId] = @DesignId AND (ISNULL(@DesignVersionStatusId, 0) = 0 OR [DesignVersionStatusId] = @DesignVersionStatusId)
        ORDER BY [MajorVersion], [MinorVersion];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersion_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DesignVersionId], [DesignId], [MajorVersion], [MinorVersion], [CreationReason], [DesignVersionStatusId], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DesignVersion]
        WHERE [DesignVersionId] = @DesignVersionId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersion_Insert]
    @DesignVersionId INT OUTPUT,
    @DesignId INT,
    @MajorVersion INT,
    @MinorVersion INT,
    @CreationReason NVARCHAR(150) = NULL,
    @DesignVersionStatusId SMALLINT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        -- The status new versions start with (EmptyDesignVersionCreator sends none).
        IF @DesignVersionStatusId = 0 SET @DesignVersionStatusId = 1;
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[DesignVersion] ([DesignId], [MajorVersion], [MinorVersion], [CreationReason], [DesignVersionStatusId],
            [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignId, @MajorVersion, @MinorVersion, @CreationReason, @DesignVersionStatusId, @CreatedAt, @CreatedBy, @UpdatedAt,
            @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DesignVersionId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
-- A new version of @DesignId holding a copy of the source version's own rows: one INSERT ... SELECT per table,
-- from the source version, after the new version's row.
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersion_InsertClone]
    @DesignVersionId INT OUTPUT,
    @SourceDesignVersionId INT,
    @DesignId INT,
    @MajorVersion INT,
    @MinorVersion INT,
    @CreationReason NVARCHAR(150) = NULL,
    @DesignVersionStatusId SMALLINT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignVersion] WHERE [DesignVersionId] = @SourceDesignVersionId) RETURN 2;
        IF @DesignVersionStatusId = 0 SET @DesignVersionStatusId = 1;
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[DesignVersion] ([DesignId], [MajorVersion], [MinorVersion], [CreationReason], [DesignVersionStatusId], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignId, @MajorVersion, @MinorVersion, @CreationReason, @DesignVersionStatusId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DesignVersionId = SCOPE_IDENTITY();
        INSERT INTO [dbo].[Declaration] ([DesignVersionId], [DeclarationTypeId], [DeclarationText], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, [DeclarationTypeId], [DeclarationText], @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy
        FROM [dbo].[Declaration] WHERE [DesignVersionId] = @SourceDesignVersionId;
        INSERT INTO [dbo].[RiskDeclaration] ([DesignVersionId], [RiskTitle], [RiskDescription], [MitigationDescription], [Sequence], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, [RiskTitle], [RiskDescription], [MitigationDescription], [Sequence], @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy
        FROM [dbo].[RiskDeclaration] WHERE [DesignVersionId] = @SourceDesignVersionId;
        INSERT INTO [dbo].[SupportingReference] ([DesignVersionId], [SupportingReferenceDescription], [SupportingReferenceLink], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, [SupportingReferenceDescription], [SupportingReferenceLink], @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy
        FROM [dbo].[SupportingReference] WHERE [DesignVersionId] = @SourceDesignVersionId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersion_Update]
    @DesignVersionId INT OUTPUT,
    @DesignId INT,
    @MajorVersion INT,
    @MinorVersion INT,
    @DesignVersionStatusId SMALLINT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignVersion] WHERE [DesignVersionId] = @DesignVersionId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[DesignVersion]
        SET [DesignId] = @DesignId, [MajorVersion] = @MajorVersion, [MinorVersion] = @MinorVersion,
            [DesignVersionStatusId] = @DesignVersionStatusId, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [DesignVersionId] = @DesignVersionId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
-- DesignVersionStatusUpdater sends the time of the request as @UpdatedAt, not the row's: no concurrency check.
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersion_UpdateStatus]
    @DesignVersionId INT,
    @DesignVersionStatusId SMALLINT,
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @UpdatedAt = GETDATE();
        UPDATE [dbo].[DesignVersion]
        SET [DesignVersionStatusId] = @DesignVersionStatusId, [UpdatedAt] = @UpdatedAt, [UpdatedBy] = @UpdatedBy
        WHERE [DesignVersionId] = @DesignVersionId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersion_Delete]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[DesignVersion] WHERE [DesignVersionId] = @DesignVersionId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionSummary_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT dv.[DesignVersionId], dv.[DesignId], d.[SystemId], s.[CodingStandardId], dv.[MajorVersion], dv.[MinorVersion],
            dv.[DesignVersionStatusId], st.[DesignVersionStatusName], st.[CanGenerateCode], d.[DesignName], dv.[CreationReason]
        FROM [dbo].[DesignVersion] dv
        INNER JOIN [dbo].[Design] d ON d.[DesignId] = dv.[DesignId]
        INNER JOIN [dbo].[System] s ON s.[SystemId] = d.[SystemId]
        INNER JOIN [dbo].[DesignVersionStatus] st ON st.[DesignVersionStatusId] = dv.[DesignVersionStatusId]
        WHERE dv.[DesignVersionId] = @DesignVersionId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTagTypeList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [TagTypeId], [TagTypeCode], [TagTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[TagType]
        ORDER BY [TagTypeId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTagType_Fetch]
    @TagTypeId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [TagTypeId], [TagTypeCode], [TagTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[TagType]
        WHERE [TagTypeId] = @TagTypeId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTagType_Insert]
    @TagTypeId SMALLINT OUTPUT,
    @TagTypeCode NVARCHAR(50),
    @TagTypeName NVARCHAR(100),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF @TagTypeId = 0 SET @TagTypeId = (SELECT ISNULL(MAX([TagTypeId]), 0) + 1 FROM [dbo].[TagType]);
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[TagType] ([TagTypeId], [TagTypeCode], [TagTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@TagTypeId, @TagTypeCode, @TagTypeName, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTagType_Update]
    @TagTypeId SMALLINT OUTPUT,
    @TagTypeCode NVARCHAR(50),
    @TagTypeName NVARCHAR(100),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[TagType] WHERE [TagTypeId] = @TagTypeId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[TagType]
        SET [TagTypeCode] = @TagTypeCode, [TagTypeName] = @TagTypeName, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [TagTypeId] = @TagTypeId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTagList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [TagId], [TagName], [TagTypeId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[Tag]
        ORDER BY [TagName];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTag_Fetch]
    @TagId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [TagId], [TagName], [TagTypeId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[Tag]
        WHERE [TagId] = @TagId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTag_Insert]
    @TagId INT OUTPUT,
    @TagName NVARCHAR(100),
    @TagTypeId SMALLINT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[Tag] ([TagName], [TagTypeId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@TagName, @TagTypeId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @TagId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTag_Update]
    @TagId INT OUTPUT,
    @TagName NVARCHAR(100),
    @TagTypeId SMALLINT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[Tag] WHERE [TagId] = @TagId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[Tag]
        SET [TagName] = @TagName, [TagTypeId] = @TagTypeId, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [TagId] = @TagId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spTag_Delete]
    @TagId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[Tag] WHERE [TagId] = @TagId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignTagList_Fetch]
    @DesignId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DesignTagId], [DesignId], [TagId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DesignTag]
        WHERE [DesignId] = @DesignId
        ORDER BY [DesignTagId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignTag_Insert]
    @DesignTagId INT OUTPUT,
    @DesignId INT,
    @TagId INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[DesignTag] ([DesignId], [TagId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignId, @TagId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DesignTagId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignTag_Update]
    @DesignTagId INT OUTPUT,
    @DesignId INT,
    @TagId INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignTag] WHERE [DesignTagId] = @DesignTagId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[DesignTag]
        SET [DesignId] = @DesignId, [TagId] = @TagId, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [DesignTagId] = @DesignTagId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignTag_Delete]
    @DesignTagId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[DesignTag] WHERE [DesignTagId] = @DesignTagId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclarationTypeList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DeclarationTypeId], [DeclarationTypeCode], [DeclarationTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DeclarationType]
        ORDER BY [DeclarationTypeId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclarationType_Fetch]
    @DeclarationTypeId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DeclarationTypeId], [DeclarationTypeCode], [DeclarationTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DeclarationType]
        WHERE [DeclarationTypeId] = @DeclarationTypeId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclarationType_Insert]
    @DeclarationTypeId SMALLINT OUTPUT,
    @DeclarationTypeCode NVARCHAR(50),
    @DeclarationTypeName NVARCHAR(100),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF @DeclarationTypeId = 0 SET @DeclarationTypeId = (SELECT ISNULL(MAX([DeclarationTypeId]), 0) + 1 FROM [dbo].[DeclarationType]);
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[DeclarationType] ([DeclarationTypeId], [DeclarationTypeCode], [DeclarationTypeName], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy])
        VALUES (@DeclarationTypeId, @DeclarationTypeCode, @DeclarationTypeName, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclarationType_Update]
    @DeclarationTypeId SMALLINT OUTPUT,
    @DeclarationTypeCode NVARCHAR(50),
    @DeclarationTypeName NVARCHAR(100),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DeclarationType] WHERE [DeclarationTypeId] = @DeclarationTypeId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[DeclarationType]
        SET [DeclarationTypeCode] = @DeclarationTypeCode, [DeclarationTypeName] = @DeclarationTypeName, [UpdatedAt] = @Now,
            [UpdatedBy] = @UpdatedBy
        WHERE [DeclarationTypeId] = @DeclarationTypeId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclarationType_Delete]
    @DeclarationTypeId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[DeclarationType] WHERE [DeclarationTypeId] = @DeclarationTypeId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclarationList_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DeclarationId], [DesignVersionId], [DeclarationTypeId], [DeclarationText], [CreatedAt], [CreatedBy], [UpdatedAt],
            [UpdatedBy]
        FROM [dbo].[Declaration]
        WHERE [DesignVersionId] = @DesignVersionId
        ORDER BY [DeclarationTypeId], [DeclarationId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclaration_Fetch]
    @DeclarationId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DeclarationId], [DesignVersionId], [DeclarationTypeId], [DeclarationText], [CreatedAt], [CreatedBy], [UpdatedAt],
            [UpdatedBy]
        FROM [dbo].[Declaration]
        WHERE [DeclarationId] = @DeclarationId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
-- The first declaration of the type in the version; none is a valid answer.
CREATE OR ALTER PROCEDURE [dbo].[spDeclaration_FetchFirst]
    @DesignVersionId INT,
    @DeclarationTypeId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DeclarationId], [DesignVersionId], [DeclarationTypeId], [DeclarationText], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[Declaration]
        WHERE [DeclarationId] = (SELECT MIN([DeclarationId]) FROM [dbo].[Declaration]
            WHERE [DesignVersionId] = @DesignVersionId AND [DeclarationTypeId] = @DeclarationTypeId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclaration_Insert]
    @DeclarationId INT OUTPUT,
    @DesignVersionId INT,
    @DeclarationTypeId SMALLINT,
    @DeclarationText NVARCHAR(MAX),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[Declaration] ([DesignVersionId], [DeclarationTypeId], [DeclarationText], [CreatedAt], [CreatedBy], [UpdatedAt],
            [UpdatedBy])
        VALUES (@DesignVersionId, @DeclarationTypeId, @DeclarationText, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DeclarationId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclaration_Update]
    @DeclarationId INT OUTPUT,
    @DesignVersionId INT,
    @DeclarationTypeId SMALLINT,
    @DeclarationText NVARCHAR(MAX),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[Declaration] WHERE [DeclarationId] = @DeclarationId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[Declaration]
        SET [DesignVersionId] = @DesignVersionId, [DeclarationTypeId] = @DeclarationTypeId, [DeclarationText] = @DeclarationText,
            [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [DeclarationId] = @DeclarationId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDeclaration_Delete]
    @DeclarationId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[Declaration] WHERE [DeclarationId] = @DeclarationId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spRiskDeclarationList_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [RiskDeclarationId], [DesignVersionId], [RiskTitle], [RiskDescription], [MitigationDescription], [Sequence], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[RiskDeclaration]
        WHERE [DesignVersionId] = @DesignVersionId
        ORDER BY [Sequence], [RiskDeclarationId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spRiskDeclaration_Fetch]
    @RiskDeclarationId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [RiskDeclarationId], [DesignVersionId], [RiskTitle], [RiskDescription], [MitigationDescription], [Sequence], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[RiskDeclaration]
        WHERE [RiskDeclarationId] = @RiskDeclarationId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spRiskDeclaration_Insert]
    @RiskDeclarationId INT OUTPUT,
    @DesignVersionId INT,
    @RiskTitle NVARCHAR(250),
    @RiskDescription NVARCHAR(MAX),
    @MitigationDescription NVARCHAR(MAX),
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[RiskDeclaration] ([DesignVersionId], [RiskTitle], [RiskDescription], [MitigationDescription], [Sequence],
            [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignVersionId, @RiskTitle, @RiskDescription, @MitigationDescription, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt,
            @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @RiskDeclarationId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spRiskDeclaration_Update]
    @RiskDeclarationId INT OUTPUT,
    @DesignVersionId INT,
    @RiskTitle NVARCHAR(250),
    @RiskDescription NVARCHAR(MAX),
    @MitigationDescription NVARCHAR(MAX),
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[RiskDeclaration] WHERE [RiskDeclarationId] = @RiskDeclarationId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[RiskDeclaration]
        SET [DesignVersionId] = @DesignVersionId, [RiskTitle] = @RiskTitle, [RiskDescription] = @RiskDescription,
            [MitigationDescription] = @MitigationDescription, [Sequence] = @Sequence, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [RiskDeclarationId] = @RiskDeclarationId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spRiskDeclaration_Delete]
    @RiskDeclarationId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[RiskDeclaration] WHERE [RiskDeclarationId] = @RiskDeclarationId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSupportingReferenceList_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [SupportingReferenceId], [DesignVersionId], [SupportingReferenceDescription], [SupportingReferenceLink], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[SupportingReference]
        WHERE [DesignVersionId] = @DesignVersionId
        ORDER BY [SupportingReferenceId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSupportingReference_Fetch]
    @SupportingReferenceId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [SupportingReferenceId], [DesignVersionId], [SupportingReferenceDescription], [SupportingReferenceLink], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[SupportingReference]
        WHERE [SupportingReferenceId] = @SupportingReferenceId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSupportingReference_Insert]
    @SupportingReferenceId INT OUTPUT,
    @DesignVersionId INT,
    @SupportingReferenceDescription NVARCHAR(200),
    @SupportingReferenceLink NVARCHAR(1000),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[SupportingReference] ([DesignVersionId], [SupportingReferenceDescription], [SupportingReferenceLink],
            [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignVersionId, @SupportingReferenceDescription, @SupportingReferenceLink, @CreatedAt, @CreatedBy, @UpdatedAt,
            @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @SupportingReferenceId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSupportingReference_Update]
    @SupportingReferenceId INT OUTPUT,
    @DesignVersionId INT,
    @SupportingReferenceDescription NVARCHAR(200),
    @SupportingReferenceLink NVARCHAR(1000),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[SupportingReference] WHERE [SupportingReferenceId] = @SupportingReferenceId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[SupportingReference]
        SET [DesignVersionId] = @DesignVersionId, [SupportingReferenceDescription] = @SupportingReferenceDescription,
            [SupportingReferenceLink] = @SupportingReferenceLink, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [SupportingReferenceId] = @SupportingReferenceId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSupportingReference_Delete]
    @SupportingReferenceId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[SupportingReference] WHERE [SupportingReferenceId] = @SupportingReferenceId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
GRANT EXECUTE ON [dbo].[spDeclarationList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclarationTypeList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclarationType_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclarationType_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclarationType_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclarationType_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclaration_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclaration_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclaration_FetchFirst] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclaration_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDeclaration_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignTagList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignTag_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignTag_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignTag_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionSummary_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersion_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersion_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersion_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersion_InsertClone] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersion_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersion_UpdateStatus] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesign_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesign_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesign_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesign_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spRiskDeclarationList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spRiskDeclaration_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spRiskDeclaration_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spRiskDeclaration_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spRiskDeclaration_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSupportingReferenceList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSupportingReference_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSupportingReference_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSupportingReference_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSupportingReference_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTagList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTagTypeList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTagType_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTagType_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTagType_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTag_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTag_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTag_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spTag_Update] TO [UIRights];
GO
