-- Upgrade 005: the data structures and artefacts of a design version, and the copying of a version.
-- Each batch can be run again. The ClonedFrom... columns hold, on a copied row, the id of the row it was copied from
-- (spDesignVersion_InsertClone maps the copies' references through them).
IF OBJECT_ID(N'[dbo].[DataStructure]', N'U') IS NULL
CREATE TABLE [dbo].[DataStructure] (
    [DataStructureId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignVersionId] INT NOT NULL,
    [DataStructureName] NVARCHAR(128) NOT NULL,
    [ContainsPII] BIT NOT NULL,
    [IncludeAuditFields] BIT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    [ClonedFromDataStructureId] INT NULL,
    CONSTRAINT [FK_DataStructure_DesignVersionId] FOREIGN KEY ([DesignVersionId]) REFERENCES [dbo].[DesignVersion] ([DesignVersionId])
);
GO
IF OBJECT_ID(N'[dbo].[Field]', N'U') IS NULL
CREATE TABLE [dbo].[Field] (
    [FieldId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataStructureId] INT NOT NULL,
    [FieldName] NVARCHAR(128) NOT NULL,
    [DataTypeId] SMALLINT NOT NULL,
    [IsUnlimitedLength] BIT NOT NULL,
    [DataLength] INT NOT NULL,
    [DefaultValue] NVARCHAR(1000) NOT NULL,
    [SpecialBehaviours] INT NOT NULL,
    [IsRequired] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    [ClonedFromFieldId] INT NULL,
    CONSTRAINT [FK_Field_DataStructureId] FOREIGN KEY ([DataStructureId]) REFERENCES [dbo].[DataStructure] ([DataStructureId]),
    CONSTRAINT [FK_Field_DataTypeId] FOREIGN KEY ([DataTypeId]) REFERENCES [dbo].[DataType] ([DataTypeId])
);
GO
IF OBJECT_ID(N'[dbo].[Fieldset]', N'U') IS NULL
CREATE TABLE [dbo].[Fieldset] (
    [FieldsetId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataStructureId] INT NOT NULL,
    [FieldsetName] NVARCHAR(200) NOT NULL,
    [FieldsetBehaviours] BIGINT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    [ClonedFromFieldsetId] INT NULL,
    CONSTRAINT [FK_Fieldset_DataStructureId] FOREIGN KEY ([DataStructureId]) REFERENCES [dbo].[DataStructure] ([DataStructureId])
);
GO
IF OBJECT_ID(N'[dbo].[FieldsetMember]', N'U') IS NULL
CREATE TABLE [dbo].[FieldsetMember] (
    [FieldsetMemberId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FieldsetId] INT NOT NULL,
    [FieldId] INT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_FieldsetMember_FieldsetId] FOREIGN KEY ([FieldsetId]) REFERENCES [dbo].[Fieldset] ([FieldsetId]),
    CONSTRAINT [FK_FieldsetMember_FieldId] FOREIGN KEY ([FieldId]) REFERENCES [dbo].[Field] ([FieldId])
);
GO
IF OBJECT_ID(N'[dbo].[Artefact]', N'U') IS NULL
CREATE TABLE [dbo].[Artefact] (
    [ArtefactId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DesignVersionId] INT NOT NULL,
    [ArtefactName] NVARCHAR(128) NOT NULL,
    [ArtefactTypeId] TINYINT NOT NULL,
    [ParentArtefactId] INT NULL,
    [ArtefactTemplateId] INT NOT NULL,
    [DataStructureId] INT NULL,
    [ArtefactSummary] NVARCHAR(500) NOT NULL,
    [ArtefactDetails] NVARCHAR(MAX) NOT NULL,
    [OutputNamingTemplate] NVARCHAR(1000) NOT NULL,
    [GenerationBehaviourId] TINYINT NOT NULL,
    [LastGeneratedAt] DATETIME2 NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    [ClonedFromArtefactId] INT NULL,
    CONSTRAINT [FK_Artefact_DesignVersionId] FOREIGN KEY ([DesignVersionId]) REFERENCES [dbo].[DesignVersion] ([DesignVersionId]),
    CONSTRAINT [FK_Artefact_ParentArtefactId] FOREIGN KEY ([ParentArtefactId]) REFERENCES [dbo].[Artefact] ([ArtefactId]),
    CONSTRAINT [FK_Artefact_ArtefactTemplateId] FOREIGN KEY ([ArtefactTemplateId]) REFERENCES [dbo].[ArtefactTemplate] ([ArtefactTemplateId]),
    CONSTRAINT [FK_Artefact_DataStructureId] FOREIGN KEY ([DataStructureId]) REFERENCES [dbo].[DataStructure] ([DataStructureId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactProperty]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactProperty] (
    [ArtefactPropertyId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactId] INT NOT NULL,
    [ArtefactTemplatePropertyId] INT NOT NULL,
    [ArtefactPropertyValue] NVARCHAR(MAX) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactProperty_ArtefactId] FOREIGN KEY ([ArtefactId]) REFERENCES [dbo].[Artefact] ([ArtefactId]),
    CONSTRAINT [FK_ArtefactProperty_ArtefactTemplatePropertyId] FOREIGN KEY ([ArtefactTemplatePropertyId]) REFERENCES [dbo].[ArtefactTemplateProperty] ([ArtefactTemplatePropertyId])
);
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructureList_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [DataStructureId], [DesignVersionId], [DataStructureName], [ContainsPII]
    FROM [dbo].[DataStructure]
    WHERE [DesignVersionId] = @DesignVersionId
    ORDER BY [DataStructureName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructure_Fetch]
    @DataStructureId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [DataStructureId], [DesignVersionId], [DataStructureName], [ContainsPII], [IncludeAuditFields], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[DataStructure]
    WHERE [DataStructureId] = @DataStructureId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructure_Insert]
    @DataStructureId INT OUTPUT,
    @DesignVersionId INT,
    @DataStructureName NVARCHAR(128),
    @ContainsPII BIT,
    @IncludeAuditFields BIT,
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
        INSERT INTO [dbo].[DataStructure] ([DesignVersionId], [DataStructureName], [ContainsPII], [IncludeAuditFields], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignVersionId, @DataStructureName, @ContainsPII, @IncludeAuditFields, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DataStructureId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructure_Update]
    @DataStructureId INT OUTPUT,
    @DesignVersionId INT,
    @DataStructureName NVARCHAR(128),
    @ContainsPII BIT,
    @IncludeAuditFields BIT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DataStructure] WHERE [DataStructureId] = @DataStructureId) RETURN 2;
        UPDATE [dbo].[DataStructure]
        SET [DesignVersionId] = @DesignVersionId, [DataStructureName] = @DataStructureName, [ContainsPII] = @ContainsPII, [IncludeAuditFields] = @IncludeAuditFields, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [DataStructureId] = @DataStructureId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[DataStructure] WHERE [DataStructureId] = @DataStructureId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructure_Delete]
    @DataStructureId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF EXISTS (SELECT 1 FROM [dbo].[Artefact] WHERE [DataStructureId] = @DataStructureId) RETURN 1;
        DELETE FROM [dbo].[FieldsetMember] WHERE [FieldsetId] IN (SELECT [FieldsetId] FROM [dbo].[Fieldset] WHERE [DataStructureId] = @DataStructureId)
            OR [FieldId] IN (SELECT [FieldId] FROM [dbo].[Field] WHERE [DataStructureId] = @DataStructureId);
        DELETE FROM [dbo].[Fieldset] WHERE [DataStructureId] = @DataStructureId;
        DELETE FROM [dbo].[Field] WHERE [DataStructureId] = @DataStructureId;
        DELETE FROM [dbo].[DataStructure] WHERE [DataStructureId] = @DataStructureId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldList_Fetch]
    @DataStructureId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [FieldId], [DataStructureId], [FieldName], [DataTypeId], [IsUnlimitedLength], [DataLength], [DefaultValue], [SpecialBehaviours], [IsRequired], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[Field]
    WHERE [DataStructureId] = @DataStructureId
    ORDER BY [Sequence], [FieldId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spField_Insert]
    @FieldId INT OUTPUT,
    @DataStructureId INT,
    @FieldName NVARCHAR(128),
    @DataTypeId SMALLINT,
    @IsUnlimitedLength BIT,
    @DataLength INT,
    @DefaultValue NVARCHAR(1000),
    @SpecialBehaviours INT,
    @IsRequired BIT,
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
        INSERT INTO [dbo].[Field] ([DataStructureId], [FieldName], [DataTypeId], [IsUnlimitedLength], [DataLength], [DefaultValue], [SpecialBehaviours], [IsRequired], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DataStructureId, @FieldName, @DataTypeId, @IsUnlimitedLength, @DataLength, @DefaultValue, @SpecialBehaviours, @IsRequired, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @FieldId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spField_Update]
    @FieldId INT OUTPUT,
    @DataStructureId INT,
    @FieldName NVARCHAR(128),
    @DataTypeId SMALLINT,
    @IsUnlimitedLength BIT,
    @DataLength INT,
    @DefaultValue NVARCHAR(1000),
    @SpecialBehaviours INT,
    @IsRequired BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[Field] WHERE [FieldId] = @FieldId) RETURN 2;
        UPDATE [dbo].[Field]
        SET [FieldName] = @FieldName, [DataTypeId] = @DataTypeId, [IsUnlimitedLength] = @IsUnlimitedLength, [DataLength] = @DataLength, [DefaultValue] = @DefaultValue, [SpecialBehaviours] = @SpecialBehaviours, [IsRequired] = @IsRequired, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [FieldId] = @FieldId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[Field] WHERE [FieldId] = @FieldId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spField_Delete]
    @FieldId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[FieldsetMember] WHERE [FieldId] = @FieldId;
        DELETE FROM [dbo].[Field] WHERE [FieldId] = @FieldId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetList_Fetch]
    @DataStructureId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [FieldsetId], [DataStructureId], [FieldsetName], [FieldsetBehaviours], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[Fieldset]
    WHERE [DataStructureId] = @DataStructureId
    ORDER BY [Sequence], [FieldsetId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldset_Insert]
    @FieldsetId INT OUTPUT,
    @DataStructureId INT,
    @FieldsetName NVARCHAR(200),
    @FieldsetBehaviours BIGINT,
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
        INSERT INTO [dbo].[Fieldset] ([DataStructureId], [FieldsetName], [FieldsetBehaviours], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DataStructureId, @FieldsetName, @FieldsetBehaviours, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @FieldsetId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldset_Update]
    @FieldsetId INT OUTPUT,
    @DataStructureId INT,
    @FieldsetName NVARCHAR(200),
    @FieldsetBehaviours BIGINT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[Fieldset] WHERE [FieldsetId] = @FieldsetId) RETURN 2;
        UPDATE [dbo].[Fieldset]
        SET [DataStructureId] = @DataStructureId, [FieldsetName] = @FieldsetName, [FieldsetBehaviours] = @FieldsetBehaviours, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [FieldsetId] = @FieldsetId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[Fieldset] WHERE [FieldsetId] = @FieldsetId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldset_Delete]
    @FieldsetId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[FieldsetMember] WHERE [FieldsetId] = @FieldsetId;
        DELETE FROM [dbo].[Fieldset] WHERE [FieldsetId] = @FieldsetId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMemberList_Fetch]
    @FieldsetId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT m.[FieldsetMemberId], m.[FieldsetId], m.[FieldId], f.[FieldName], m.[Sequence], m.[CreatedAt], m.[CreatedBy], m.[UpdatedAt], m.[UpdatedBy]
    FROM [dbo].[FieldsetMember] m
    INNER JOIN [dbo].[Field] f ON f.[FieldId] = m.[FieldId]
    WHERE m.[FieldsetId] = @FieldsetId
    ORDER BY m.[Sequence], m.[FieldsetMemberId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMember_Insert]
    @FieldsetMemberId INT OUTPUT,
    @FieldsetId INT,
    @FieldId INT,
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
        INSERT INTO [dbo].[FieldsetMember] ([FieldsetId], [FieldId], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@FieldsetId, @FieldId, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @FieldsetMemberId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMember_Update]
    @FieldsetMemberId INT OUTPUT,
    @FieldsetId INT,
    @FieldId INT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[FieldsetMember] WHERE [FieldsetMemberId] = @FieldsetMemberId) RETURN 2;
        UPDATE [dbo].[FieldsetMember]
        SET [FieldsetId] = @FieldsetId, [FieldId] = @FieldId, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [FieldsetMemberId] = @FieldsetMemberId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[FieldsetMember] WHERE [FieldsetMemberId] = @FieldsetMemberId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMember_Delete]
    @FieldsetMemberId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[FieldsetMember] WHERE [FieldsetMemberId] = @FieldsetMemberId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactList_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT a.[ArtefactId], a.[DesignVersionId], a.[ArtefactName], a.[ArtefactTypeId], ISNULL(a.[ParentArtefactId], 0) AS ParentArtefactId,
        a.[ArtefactTemplateId], t.[ArtefactTemplateName], ISNULL(a.[DataStructureId], 0) AS DataStructureId, ISNULL(d.[DataStructureName], N'') AS DataStructureName
    FROM [dbo].[Artefact] a
    INNER JOIN [dbo].[ArtefactTemplate] t ON t.[ArtefactTemplateId] = a.[ArtefactTemplateId]
    LEFT JOIN [dbo].[DataStructure] d ON d.[DataStructureId] = a.[DataStructureId]
    WHERE a.[DesignVersionId] = @DesignVersionId
    ORDER BY a.[Sequence], a.[ArtefactName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTree_Fetch]
    @DesignVersionId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT a.[ArtefactId], ISNULL(a.[ParentArtefactId], 0) AS ParentArtefactId, a.[ArtefactName], a.[ArtefactSummary], a.[ArtefactTypeId]
    FROM [dbo].[Artefact] a
    LEFT JOIN [dbo].[Artefact] p1 ON p1.[ArtefactId] = a.[ParentArtefactId]
    LEFT JOIN [dbo].[Artefact] p2 ON p2.[ArtefactId] = p1.[ParentArtefactId]
    LEFT JOIN [dbo].[Artefact] p3 ON p3.[ArtefactId] = p2.[ParentArtefactId]
    LEFT JOIN [dbo].[Artefact] p4 ON p4.[ArtefactId] = p3.[ParentArtefactId]
    LEFT JOIN [dbo].[Artefact] p5 ON p5.[ArtefactId] = p4.[ParentArtefactId]
    LEFT JOIN [dbo].[Artefact] p6 ON p6.[ArtefactId] = p5.[ParentArtefactId]
    LEFT JOIN [dbo].[Artefact] p7 ON p7.[ArtefactId] = p6.[ParentArtefactId]
    WHERE a.[DesignVersionId] = @DesignVersionId
    ORDER BY CASE WHEN p1.[ArtefactId] IS NULL THEN 0 WHEN p2.[ArtefactId] IS NULL THEN 1 WHEN p3.[ArtefactId] IS NULL THEN 2 WHEN p4.[ArtefactId] IS NULL THEN 3 WHEN p5.[ArtefactId] IS NULL THEN 4 WHEN p6.[ArtefactId] IS NULL THEN 5 WHEN p7.[ArtefactId] IS NULL THEN 6 ELSE 7 END, a.[Sequence], a.[ArtefactName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefact_Fetch]
    @ArtefactId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT a.[ArtefactId], a.[DesignVersionId], a.[ArtefactName], a.[ArtefactTypeId], ISNULL(a.[ParentArtefactId], 0) AS ParentArtefactId,
        a.[ArtefactTemplateId], t.[ArtefactTemplateName], ISNULL(a.[DataStructureId], 0) AS DataStructureId, ISNULL(d.[DataStructureName], N'') AS DataStructureName,
        ISNULL(p.[ArtefactName], N'') AS ParentArtefactName, a.[ArtefactSummary], a.[ArtefactDetails], a.[OutputNamingTemplate], a.[GenerationBehaviourId],
        a.[LastGeneratedAt], a.[Sequence], a.[CreatedAt], a.[CreatedBy], a.[UpdatedAt], a.[UpdatedBy]
    FROM [dbo].[Artefact] a
    INNER JOIN [dbo].[ArtefactTemplate] t ON t.[ArtefactTemplateId] = a.[ArtefactTemplateId]
    LEFT JOIN [dbo].[DataStructure] d ON d.[DataStructureId] = a.[DataStructureId]
    LEFT JOIN [dbo].[Artefact] p ON p.[ArtefactId] = a.[ParentArtefactId]
    WHERE a.[ArtefactId] = @ArtefactId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefact_Insert]
    @ArtefactId INT OUTPUT,
    @DesignVersionId INT,
    @ArtefactName NVARCHAR(128),
    @ArtefactTypeId TINYINT,
    @ParentArtefactId INT,
    @ArtefactTemplateId INT,
    @DataStructureId INT,
    @ArtefactSummary NVARCHAR(500),
    @ArtefactDetails NVARCHAR(MAX),
    @OutputNamingTemplate NVARCHAR(1000),
    @GenerationBehaviourId TINYINT,
    @LastGeneratedAt DATETIME2,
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
        INSERT INTO [dbo].[Artefact] ([DesignVersionId], [ArtefactName], [ArtefactTypeId], [ParentArtefactId], [ArtefactTemplateId], [DataStructureId], [ArtefactSummary], [ArtefactDetails], [OutputNamingTemplate], [GenerationBehaviourId], [LastGeneratedAt], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignVersionId, @ArtefactName, @ArtefactTypeId, NULLIF(@ParentArtefactId, 0), @ArtefactTemplateId, NULLIF(@DataStructureId, 0), @ArtefactSummary, @ArtefactDetails, @OutputNamingTemplate, @GenerationBehaviourId, @LastGeneratedAt, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefact_Update]
    @ArtefactId INT OUTPUT,
    @DesignVersionId INT,
    @ArtefactName NVARCHAR(128),
    @ArtefactTypeId TINYINT,
    @ParentArtefactId INT,
    @ArtefactTemplateId INT,
    @DataStructureId INT,
    @ArtefactSummary NVARCHAR(500),
    @ArtefactDetails NVARCHAR(MAX),
    @OutputNamingTemplate NVARCHAR(1000),
    @GenerationBehaviourId TINYINT,
    @LastGeneratedAt DATETIME2,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[Artefact] WHERE [ArtefactId] = @ArtefactId) RETURN 2;
        UPDATE [dbo].[Artefact]
        SET [DesignVersionId] = @DesignVersionId, [ArtefactName] = @ArtefactName, [ArtefactTypeId] = @ArtefactTypeId, [ParentArtefactId] = NULLIF(@ParentArtefactId, 0), [ArtefactTemplateId] = @ArtefactTemplateId, [DataStructureId] = NULLIF(@DataStructureId, 0), [ArtefactSummary] = @ArtefactSummary, [ArtefactDetails] = @ArtefactDetails, [OutputNamingTemplate] = @OutputNamingTemplate, [GenerationBehaviourId] = @GenerationBehaviourId, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactId] = @ArtefactId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[Artefact] WHERE [ArtefactId] = @ArtefactId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefact_Delete]
    @ArtefactId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF EXISTS (SELECT 1 FROM [dbo].[Artefact] WHERE [ParentArtefactId] = @ArtefactId) RETURN 1;
        DELETE FROM [dbo].[ArtefactProperty] WHERE [ArtefactId] = @ArtefactId;
        DELETE FROM [dbo].[Artefact] WHERE [ArtefactId] = @ArtefactId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefact_RecordGeneration]
    @ArtefactId INT,
    @GeneratedAt DATETIME OUTPUT,
    @GeneratedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SET @GeneratedAt = GETDATE();
        UPDATE [dbo].[Artefact] SET [LastGeneratedAt] = @GeneratedAt WHERE [ArtefactId] = @ArtefactId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactPropertyList_Fetch]
    @ArtefactId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT p.[ArtefactPropertyId], p.[ArtefactId], p.[ArtefactTemplatePropertyId], tp.[PropertyName] AS ArtefactPropertyName,
        tp.[PropertyFriendlyName] AS ArtefactPropertyFriendlyName, tp.[PropertyDecription] AS ArtefactPropertyDescription, tp.[ValidationRulesXML],
        tp.[ArtefactPropertyEditorTypeId], p.[ArtefactPropertyValue], p.[CreatedAt], p.[CreatedBy], p.[UpdatedAt], p.[UpdatedBy]
    FROM [dbo].[ArtefactProperty] p
    INNER JOIN [dbo].[ArtefactTemplateProperty] tp ON tp.[ArtefactTemplatePropertyId] = p.[ArtefactTemplatePropertyId]
    WHERE p.[ArtefactId] = @ArtefactId
    ORDER BY tp.[Sequence], p.[ArtefactPropertyId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactProperty_Insert]
    @ArtefactPropertyId INT OUTPUT,
    @ArtefactId INT,
    @ArtefactTemplatePropertyId INT,
    @ArtefactPropertyValue NVARCHAR(MAX),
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
        INSERT INTO [dbo].[ArtefactProperty] ([ArtefactId], [ArtefactTemplatePropertyId], [ArtefactPropertyValue], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactId, @ArtefactTemplatePropertyId, @ArtefactPropertyValue, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactPropertyId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactProperty_Update]
    @ArtefactPropertyId INT OUTPUT,
    @ArtefactId INT,
    @ArtefactTemplatePropertyId INT,
    @ArtefactPropertyValue NVARCHAR(MAX),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactProperty] WHERE [ArtefactPropertyId] = @ArtefactPropertyId) RETURN 2;
        UPDATE [dbo].[ArtefactProperty]
        SET [ArtefactId] = @ArtefactId, [ArtefactTemplatePropertyId] = @ArtefactTemplatePropertyId, [ArtefactPropertyValue] = @ArtefactPropertyValue, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactPropertyId] = @ArtefactPropertyId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactProperty] WHERE [ArtefactPropertyId] = @ArtefactPropertyId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactProperty_Delete]
    @ArtefactPropertyId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactProperty] WHERE [ArtefactPropertyId] = @ArtefactPropertyId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
-- Copies a design version with everything it owns; each copy's references are mapped to the copies of the rows they referred to.
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersion_InsertClone]
    @DesignVersionId INT OUTPUT,
    @SourceDesignVersionId INT,
    @DesignId INT,
    @CreationReason NVARCHAR(150),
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
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignVersion] WHERE [DesignVersionId] = @SourceDesignVersionId) RETURN 2;
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[DesignVersion] ([DesignId], [MajorVersion], [MinorVersion], [CreationReason], [DesignVersionStatusId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignId, @MajorVersion, @MinorVersion, @CreationReason, @DesignVersionStatusId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DesignVersionId = SCOPE_IDENTITY();
        INSERT INTO [dbo].[Declaration] ([DesignVersionId], [DeclarationTypeId], [DeclarationText], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, x.[DeclarationTypeId], x.[DeclarationText], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[Declaration] x WHERE x.[DesignVersionId] = @SourceDesignVersionId;
        INSERT INTO [dbo].[RiskDeclaration] ([DesignVersionId], [RiskTitle], [RiskDescription], [MitigationDescription], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, x.[RiskTitle], x.[RiskDescription], x.[MitigationDescription], x.[Sequence], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[RiskDeclaration] x WHERE x.[DesignVersionId] = @SourceDesignVersionId;
        INSERT INTO [dbo].[SupportingReference] ([DesignVersionId], [SupportingReferenceDescription], [SupportingReferenceLink], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, x.[SupportingReferenceDescription], x.[SupportingReferenceLink], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[SupportingReference] x WHERE x.[DesignVersionId] = @SourceDesignVersionId;
        INSERT INTO [dbo].[DataStructure] ([DesignVersionId], [DataStructureName], [ContainsPII], [IncludeAuditFields], [ClonedFromDataStructureId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, x.[DataStructureName], x.[ContainsPII], x.[IncludeAuditFields], x.[DataStructureId], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[DataStructure] x WHERE x.[DesignVersionId] = @SourceDesignVersionId;
        INSERT INTO [dbo].[Field] ([DataStructureId], [FieldName], [DataTypeId], [IsUnlimitedLength], [DataLength], [DefaultValue], [SpecialBehaviours], [IsRequired], [Sequence], [ClonedFromFieldId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT d.[DataStructureId], x.[FieldName], x.[DataTypeId], x.[IsUnlimitedLength], x.[DataLength], x.[DefaultValue], x.[SpecialBehaviours], x.[IsRequired], x.[Sequence], x.[FieldId], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[Field] x
        INNER JOIN [dbo].[DataStructure] d ON d.[ClonedFromDataStructureId] = x.[DataStructureId]
        WHERE d.[DesignVersionId] = @DesignVersionId;
        INSERT INTO [dbo].[Fieldset] ([DataStructureId], [FieldsetName], [FieldsetBehaviours], [Sequence], [ClonedFromFieldsetId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT d.[DataStructureId], x.[FieldsetName], x.[FieldsetBehaviours], x.[Sequence], x.[FieldsetId], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[Fieldset] x
        INNER JOIN [dbo].[DataStructure] d ON d.[ClonedFromDataStructureId] = x.[DataStructureId]
        WHERE d.[DesignVersionId] = @DesignVersionId;
        INSERT INTO [dbo].[FieldsetMember] ([FieldsetId], [FieldId], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT s.[FieldsetId], f.[FieldId], x.[Sequence], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[FieldsetMember] x
        INNER JOIN [dbo].[Fieldset] s ON s.[ClonedFromFieldsetId] = x.[FieldsetId]
        INNER JOIN [dbo].[DataStructure] d ON d.[DataStructureId] = s.[DataStructureId]
        INNER JOIN [dbo].[Field] f ON f.[ClonedFromFieldId] = x.[FieldId]
        INNER JOIN [dbo].[DataStructure] fd ON fd.[DataStructureId] = f.[DataStructureId]
        WHERE d.[DesignVersionId] = @DesignVersionId AND fd.[DesignVersionId] = @DesignVersionId;
        INSERT INTO [dbo].[Artefact] ([DesignVersionId], [ArtefactName], [ArtefactTypeId], [ParentArtefactId], [ArtefactTemplateId], [DataStructureId], [ArtefactSummary], [ArtefactDetails], [OutputNamingTemplate], [GenerationBehaviourId], [LastGeneratedAt], [Sequence], [ClonedFromArtefactId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT @DesignVersionId, x.[ArtefactName], x.[ArtefactTypeId], NULL, x.[ArtefactTemplateId], d.[DataStructureId], x.[ArtefactSummary], x.[ArtefactDetails], x.[OutputNamingTemplate], x.[GenerationBehaviourId], x.[LastGeneratedAt], x.[Sequence], x.[ArtefactId], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[Artefact] x
        LEFT JOIN [dbo].[DataStructure] d ON d.[ClonedFromDataStructureId] = x.[DataStructureId] AND d.[DesignVersionId] = @DesignVersionId
        WHERE x.[DesignVersionId] = @SourceDesignVersionId;
        UPDATE [dbo].[Artefact]
        SET [ParentArtefactId] = (SELECT p.[ArtefactId] FROM [dbo].[Artefact] x
            INNER JOIN [dbo].[Artefact] p ON p.[ClonedFromArtefactId] = x.[ParentArtefactId]
            WHERE x.[ArtefactId] = [Artefact].[ClonedFromArtefactId] AND p.[DesignVersionId] = @DesignVersionId)
        WHERE [DesignVersionId] = @DesignVersionId;
        INSERT INTO [dbo].[ArtefactProperty] ([ArtefactId], [ArtefactTemplatePropertyId], [ArtefactPropertyValue], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        SELECT a.[ArtefactId], x.[ArtefactTemplatePropertyId], x.[ArtefactPropertyValue], x.[CreatedAt], x.[CreatedBy], x.[UpdatedAt], x.[UpdatedBy]
        FROM [dbo].[ArtefactProperty] x
        INNER JOIN [dbo].[Artefact] a ON a.[ClonedFromArtefactId] = x.[ArtefactId]
        WHERE a.[DesignVersionId] = @DesignVersionId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
GRANT EXECUTE ON [dbo].[spDataStructureList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructure_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructure_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructure_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructure_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spField_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spField_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spField_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldset_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldset_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldset_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMemberList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMember_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMember_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMember_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTree_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefact_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefact_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefact_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefact_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefact_RecordGeneration] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactPropertyList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactProperty_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactProperty_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactProperty_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersion_InsertClone] TO [UIRights];
GO
