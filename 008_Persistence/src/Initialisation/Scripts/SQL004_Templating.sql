-- Upgrade 004: code-generation template sources, artefact templates, artefact set templates and data-structure templates.
-- Each batch can be run again.
IF OBJECT_ID(N'[dbo].[CodeGenTemplateSource]', N'U') IS NULL
CREATE TABLE [dbo].[CodeGenTemplateSource] (
    [CodeGenTemplateSourceId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CodeGenTemplateSourceTypeId] SMALLINT NOT NULL,
    [CodeGenTemplateSourceCode] NVARCHAR(150) NOT NULL,
    [SourceName] NVARCHAR(1000) NOT NULL,
    [SourcePath] NVARCHAR(1000) NOT NULL,
    [SourceSubPath] NVARCHAR(1000) NOT NULL,
    [SourceLastModifiedAt] DATETIME2 NOT NULL,
    [IsEnabled] BIT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactTemplateCategory]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactTemplateCategory] (
    [ArtefactTemplateCategoryId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactTemplateCategoryCode] NVARCHAR(50) NOT NULL,
    [ArtefactTemplateCategoryName] NVARCHAR(150) NOT NULL,
    [CodeGenTemplateSourceId] INT NOT NULL,
    [ParentArtefactTemplateCategoryId] INT NULL,
    [IsActive] BIT NOT NULL,
    [IsEnabled] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactTemplateCategory_CodeGenTemplateSourceId] FOREIGN KEY ([CodeGenTemplateSourceId]) REFERENCES [dbo].[CodeGenTemplateSource] ([CodeGenTemplateSourceId]),
    CONSTRAINT [FK_ArtefactTemplateCategory_ParentArtefactTemplateCategoryId] FOREIGN KEY ([ParentArtefactTemplateCategoryId]) REFERENCES [dbo].[ArtefactTemplateCategory] ([ArtefactTemplateCategoryId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactTemplate]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactTemplate] (
    [ArtefactTemplateId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactTemplateCode] NVARCHAR(100) NOT NULL,
    [ArtefactTemplateName] NVARCHAR(100) NOT NULL,
    [ArtefactTemplateDescription] NVARCHAR(250) NOT NULL,
    [ArtefactTypeId] TINYINT NOT NULL,
    [CodeGenTemplateSourceId] INT NULL,
    [RequiresDataStructure] BIT NOT NULL,
    [GenerationTemplatePath] NVARCHAR(1000) NOT NULL,
    [DocumentationTemplatePath] NVARCHAR(1000) NOT NULL,
    [PrimaryGenerationLanguageCode] NVARCHAR(50) NOT NULL,
    [ArtefactNameTemplate] NVARCHAR(1000) NOT NULL,
    [ArtefactSummaryTemplate] NVARCHAR(500) NOT NULL,
    [OutputNameTemplate] NVARCHAR(1000) NOT NULL,
    [OutputEncodingId] SMALLINT NOT NULL,
    [ArtefactTemplateCategoryId] INT NOT NULL,
    [IsActive] BIT NOT NULL,
    [IsEnabled] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactTemplate_CodeGenTemplateSourceId] FOREIGN KEY ([CodeGenTemplateSourceId]) REFERENCES [dbo].[CodeGenTemplateSource] ([CodeGenTemplateSourceId]),
    CONSTRAINT [FK_ArtefactTemplate_ArtefactTemplateCategoryId] FOREIGN KEY ([ArtefactTemplateCategoryId]) REFERENCES [dbo].[ArtefactTemplateCategory] ([ArtefactTemplateCategoryId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactTemplateProperty]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactTemplateProperty] (
    [ArtefactTemplatePropertyId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactTemplateId] INT NOT NULL,
    [PropertyName] NVARCHAR(100) NOT NULL,
    [PropertyFriendlyName] NVARCHAR(150) NOT NULL,
    [PropertyDecription] NVARCHAR(250) NOT NULL,
    [DefaultValueTemplate] NVARCHAR(MAX) NOT NULL,
    [ValidationRulesXML] NVARCHAR(MAX) NOT NULL,
    [AllowedValuesXML] NVARCHAR(MAX) NOT NULL,
    [ArtefactPropertyEditorTypeId] SMALLINT NOT NULL,
    [Sequence] INT NOT NULL,
    [IsActive] BIT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactTemplateProperty_ArtefactTemplateId] FOREIGN KEY ([ArtefactTemplateId]) REFERENCES [dbo].[ArtefactTemplate] ([ArtefactTemplateId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactTemplateHelperType]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactTemplateHelperType] (
    [ArtefactTemplateHelperTypeId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CodeGenTemplateSourceId] INT NOT NULL,
    [ArtefactTemplateHelperTypeCode] NVARCHAR(250) NOT NULL,
    [ArtefactTemplateHelperTypeKnownAsName] NVARCHAR(200) NOT NULL,
    [ArtefactTemplateHelperTypeFullTypeName] NVARCHAR(1000) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactTemplateHelperType_CodeGenTemplateSourceId] FOREIGN KEY ([CodeGenTemplateSourceId]) REFERENCES [dbo].[CodeGenTemplateSource] ([CodeGenTemplateSourceId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactTemplateHelper]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactTemplateHelper] (
    [ArtefactTemplateHelperId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactTemplateId] INT NOT NULL,
    [ArtefactTemplateHelperTypeId] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactTemplateHelper_ArtefactTemplateId] FOREIGN KEY ([ArtefactTemplateId]) REFERENCES [dbo].[ArtefactTemplate] ([ArtefactTemplateId]),
    CONSTRAINT [FK_ArtefactTemplateHelper_ArtefactTemplateHelperTypeId] FOREIGN KEY ([ArtefactTemplateHelperTypeId]) REFERENCES [dbo].[ArtefactTemplateHelperType] ([ArtefactTemplateHelperTypeId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactSetTemplateCategory]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactSetTemplateCategory] (
    [ArtefactSetTemplateCategoryId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactSetTemplateCategoryCode] NVARCHAR(50) NOT NULL,
    [ArtefactSetTemplateCategoryName] NVARCHAR(150) NOT NULL,
    [ParentArtefactSetTemplateCategoryId] INT NULL,
    [CodeGenTemplateSourceId] INT NOT NULL,
    [IsActive] BIT NOT NULL,
    [IsEnabled] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactSetTemplateCategory_ParentArtefactSetTemplateCategoryId] FOREIGN KEY ([ParentArtefactSetTemplateCategoryId]) REFERENCES [dbo].[ArtefactSetTemplateCategory] ([ArtefactSetTemplateCategoryId]),
    CONSTRAINT [FK_ArtefactSetTemplateCategory_CodeGenTemplateSourceId] FOREIGN KEY ([CodeGenTemplateSourceId]) REFERENCES [dbo].[CodeGenTemplateSource] ([CodeGenTemplateSourceId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactSetTemplate]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactSetTemplate] (
    [ArtefactSetTemplateId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactSetTemplateCode] NVARCHAR(100) NOT NULL,
    [ArtefactSetTemplateName] NVARCHAR(100) NOT NULL,
    [ArtefactSetTemplateDescription] NVARCHAR(250) NOT NULL,
    [ArtefactTemplateSourceId] INT NOT NULL,
    [ArtefactSetTemplateCategoryId] INT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactSetTemplate_ArtefactTemplateSourceId] FOREIGN KEY ([ArtefactTemplateSourceId]) REFERENCES [dbo].[CodeGenTemplateSource] ([CodeGenTemplateSourceId]),
    CONSTRAINT [FK_ArtefactSetTemplate_ArtefactSetTemplateCategoryId] FOREIGN KEY ([ArtefactSetTemplateCategoryId]) REFERENCES [dbo].[ArtefactSetTemplateCategory] ([ArtefactSetTemplateCategoryId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactSetTemplateProperty]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactSetTemplateProperty] (
    [ArtefactSetTemplatePropertyId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactSetTemplateId] INT NOT NULL,
    [PropertyName] NVARCHAR(100) NOT NULL,
    [PropertyFriendlyName] NVARCHAR(150) NOT NULL,
    [PropertyDescription] NVARCHAR(250) NOT NULL,
    [DefaultValueTemplate] NVARCHAR(MAX) NOT NULL,
    [ValidationRulesXML] NVARCHAR(MAX) NOT NULL,
    [AllowedValuesXML] NVARCHAR(MAX) NOT NULL,
    [ArtefactSetPropertyEditorTypeId] SMALLINT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactSetTemplateProperty_ArtefactSetTemplateId] FOREIGN KEY ([ArtefactSetTemplateId]) REFERENCES [dbo].[ArtefactSetTemplate] ([ArtefactSetTemplateId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactSetTemplateBatch]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactSetTemplateBatch] (
    [ArtefactSetTemplateBatchId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactSetTemplateBatchCode] NVARCHAR(100) NOT NULL,
    [ArtefactSetTemplateBatchName] NVARCHAR(100) NOT NULL,
    [ArtefactSetTemplateBatchDescription] NVARCHAR(250) NOT NULL,
    [ArtefactSetTemplateId] INT NOT NULL,
    [RequiresParent] BIT NOT NULL,
    [RequiresDataStructure] BIT NOT NULL,
    [IsActive] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactSetTemplateBatch_ArtefactSetTemplateId] FOREIGN KEY ([ArtefactSetTemplateId]) REFERENCES [dbo].[ArtefactSetTemplate] ([ArtefactSetTemplateId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactSetTemplateBatchMember]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactSetTemplateBatchMember] (
    [ArtefactSetTemplateBatchMemberId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactSetTemplateBatchMemberCode] NVARCHAR(100) NOT NULL,
    [ArtefactSetTemplateBatchId] INT NOT NULL,
    [ParentArtefactSetTemplateBatchMemberId] INT NULL,
    [ArtefactTemplateId] INT NOT NULL,
    [ArtefactNameTemplate] NVARCHAR(1000) NOT NULL,
    [EditDuringCreation] BIT NOT NULL,
    [IsActive] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactSetTemplateBatchMember_ArtefactSetTemplateBatchId] FOREIGN KEY ([ArtefactSetTemplateBatchId]) REFERENCES [dbo].[ArtefactSetTemplateBatch] ([ArtefactSetTemplateBatchId]),
    CONSTRAINT [FK_ArtefactSetTemplateBatchMember_ParentArtefactSetTemplateBatchMemberId] FOREIGN KEY ([ParentArtefactSetTemplateBatchMemberId]) REFERENCES [dbo].[ArtefactSetTemplateBatchMember] ([ArtefactSetTemplateBatchMemberId]),
    CONSTRAINT [FK_ArtefactSetTemplateBatchMember_ArtefactTemplateId] FOREIGN KEY ([ArtefactTemplateId]) REFERENCES [dbo].[ArtefactTemplate] ([ArtefactTemplateId])
);
GO
IF OBJECT_ID(N'[dbo].[ArtefactSetTemplateBatchMemberPropertyOverride]', N'U') IS NULL
CREATE TABLE [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] (
    [ArtefactSetTemplateBatchMemberPropertyOverrideId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ArtefactSetTemplateBatchMemberId] INT NOT NULL,
    [PropertyName] NVARCHAR(100) NOT NULL,
    [DefaultValueTemplate] NVARCHAR(MAX) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_ArtefactSetTemplateBatchMemberPropertyOverride_ArtefactSetTemplateBatchMemberId] FOREIGN KEY ([ArtefactSetTemplateBatchMemberId]) REFERENCES [dbo].[ArtefactSetTemplateBatchMember] ([ArtefactSetTemplateBatchMemberId])
);
GO
IF OBJECT_ID(N'[dbo].[DataStructureTemplate]', N'U') IS NULL
CREATE TABLE [dbo].[DataStructureTemplate] (
    [DataStructureTemplateId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataStructureTemplateName] NVARCHAR(200) NOT NULL,
    [ContainsPII] BIT NOT NULL,
    [IncludeAuditFields] BIT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[FieldTemplate]', N'U') IS NULL
CREATE TABLE [dbo].[FieldTemplate] (
    [FieldTemplateId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataStructureTemplateId] INT NOT NULL,
    [FieldNamingTemplate] NVARCHAR(1000) NOT NULL,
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
    CONSTRAINT [FK_FieldTemplate_DataStructureTemplateId] FOREIGN KEY ([DataStructureTemplateId]) REFERENCES [dbo].[DataStructureTemplate] ([DataStructureTemplateId]),
    CONSTRAINT [FK_FieldTemplate_DataTypeId] FOREIGN KEY ([DataTypeId]) REFERENCES [dbo].[DataType] ([DataTypeId])
);
GO
IF OBJECT_ID(N'[dbo].[FieldsetTemplate]', N'U') IS NULL
CREATE TABLE [dbo].[FieldsetTemplate] (
    [FieldsetTemplateId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataStructureTemplateId] INT NOT NULL,
    [FieldsetNamingTemplate] NVARCHAR(1000) NOT NULL,
    [FieldsetBehaviours] BIGINT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_FieldsetTemplate_DataStructureTemplateId] FOREIGN KEY ([DataStructureTemplateId]) REFERENCES [dbo].[DataStructureTemplate] ([DataStructureTemplateId])
);
GO
IF OBJECT_ID(N'[dbo].[FieldsetMemberTemplate]', N'U') IS NULL
CREATE TABLE [dbo].[FieldsetMemberTemplate] (
    [FieldsetMemberTemplateId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FieldsetTemplateId] INT NOT NULL,
    [FieldTemplateId] INT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_FieldsetMemberTemplate_FieldsetTemplateId] FOREIGN KEY ([FieldsetTemplateId]) REFERENCES [dbo].[FieldsetTemplate] ([FieldsetTemplateId]),
    CONSTRAINT [FK_FieldsetMemberTemplate_FieldTemplateId] FOREIGN KEY ([FieldTemplateId]) REFERENCES [dbo].[FieldTemplate] ([FieldTemplateId])
);
GO
-- The built-in template source: the assembly CalneDor.CodeGen.Scriban.dll in the application's folder.
IF NOT EXISTS (SELECT 1 FROM [dbo].[CodeGenTemplateSource] WHERE [CodeGenTemplateSourceCode] = N'BUILTIN')
    INSERT INTO [dbo].[CodeGenTemplateSource] ([CodeGenTemplateSourceTypeId], [CodeGenTemplateSourceCode], [SourceName], [SourcePath], [SourceSubPath], [SourceLastModifiedAt], [IsEnabled], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (1, N'BUILTIN', N'Built-in templates', N'', N'CalneDor.CodeGen.Scriban', '1980-01-01', 1, GETDATE(), N'System', GETDATE(), N'System');
GO
-- The built-in partial template BuiltInDataStructureTemplates.AuditFields (-1), added to data structures that include audit fields.
IF NOT EXISTS (SELECT 1 FROM [dbo].[DataStructureTemplate] WHERE [DataStructureTemplateId] = -1)
BEGIN
    SET IDENTITY_INSERT [dbo].[DataStructureTemplate] ON;
    INSERT INTO [dbo].[DataStructureTemplate] ([DataStructureTemplateId], [DataStructureTemplateName], [ContainsPII], [IncludeAuditFields], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (-1, N'Audit fields', 0, 0, GETDATE(), N'System', GETDATE(), N'System');
    SET IDENTITY_INSERT [dbo].[DataStructureTemplate] OFF;
    INSERT INTO [dbo].[FieldTemplate] ([DataStructureTemplateId], [FieldNamingTemplate], [DataTypeId], [IsUnlimitedLength], [DataLength], [DefaultValue], [SpecialBehaviours], [IsRequired], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (-1, N'CreatedAt', 61, 0, 0, N'', 65536, 1, 1, GETDATE(), N'System', GETDATE(), N'System'),
        (-1, N'CreatedBy', 110, 0, 100, N'', 16384, 1, 2, GETDATE(), N'System', GETDATE(), N'System'),
        (-1, N'UpdatedAt', 61, 0, 0, N'', 131072, 1, 3, GETDATE(), N'System', GETDATE(), N'System'),
        (-1, N'UpdatedBy', 110, 0, 100, N'', 32768, 1, 4, GETDATE(), N'System', GETDATE(), N'System');
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodeGenTemplateSourceList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [CodeGenTemplateSourceId], [CodeGenTemplateSourceTypeId], [CodeGenTemplateSourceCode], [SourceName], [SourcePath], [SourceSubPath], [SourceLastModifiedAt], [IsEnabled]
    FROM [dbo].[CodeGenTemplateSource]
    ORDER BY [CodeGenTemplateSourceCode];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodeGenTemplateSource_Fetch]
    @CodeGenTemplateSourceId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [CodeGenTemplateSourceId], [CodeGenTemplateSourceTypeId], [CodeGenTemplateSourceCode], [SourceName], [SourcePath], [SourceSubPath], [SourceLastModifiedAt], [IsEnabled], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[CodeGenTemplateSource]
    WHERE [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodeGenTemplateSource_Insert]
    @CodeGenTemplateSourceId INT OUTPUT,
    @CodeGenTemplateSourceTypeId SMALLINT,
    @CodeGenTemplateSourceCode NVARCHAR(150),
    @SourceName NVARCHAR(1000),
    @SourcePath NVARCHAR(1000),
    @SourceSubPath NVARCHAR(1000),
    @SourceLastModifiedAt DATETIME2,
    @IsEnabled BIT,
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
        INSERT INTO [dbo].[CodeGenTemplateSource] ([CodeGenTemplateSourceTypeId], [CodeGenTemplateSourceCode], [SourceName], [SourcePath], [SourceSubPath], [SourceLastModifiedAt], [IsEnabled], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@CodeGenTemplateSourceTypeId, @CodeGenTemplateSourceCode, @SourceName, @SourcePath, @SourceSubPath, @SourceLastModifiedAt, @IsEnabled, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @CodeGenTemplateSourceId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodeGenTemplateSource_Update]
    @CodeGenTemplateSourceId INT OUTPUT,
    @CodeGenTemplateSourceTypeId SMALLINT,
    @CodeGenTemplateSourceCode NVARCHAR(150),
    @SourceName NVARCHAR(1000),
    @SourcePath NVARCHAR(1000),
    @SourceSubPath NVARCHAR(1000),
    @SourceLastModifiedAt DATETIME2,
    @IsEnabled BIT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[CodeGenTemplateSource] WHERE [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId) RETURN 2;
        UPDATE [dbo].[CodeGenTemplateSource]
        SET [CodeGenTemplateSourceTypeId] = @CodeGenTemplateSourceTypeId, [CodeGenTemplateSourceCode] = @CodeGenTemplateSourceCode, [SourceName] = @SourceName, [SourcePath] = @SourcePath, [SourceSubPath] = @SourceSubPath, [SourceLastModifiedAt] = @SourceLastModifiedAt, [IsEnabled] = @IsEnabled, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[CodeGenTemplateSource] WHERE [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodeGenTemplateSource_Delete]
    @CodeGenTemplateSourceId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[CodeGenTemplateSource] WHERE [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateCategoryList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactTemplateCategoryId], [ArtefactTemplateCategoryCode], [ArtefactTemplateCategoryName], [CodeGenTemplateSourceId],
        ISNULL([ParentArtefactTemplateCategoryId], 0) AS ParentArtefactTemplateCategoryId, [IsActive], [IsEnabled], [Sequence]
    FROM [dbo].[ArtefactTemplateCategory]
    ORDER BY [Sequence], [ArtefactTemplateCategoryName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateCategory_Fetch]
    @ArtefactTemplateCategoryId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactTemplateCategoryId], [ArtefactTemplateCategoryCode], [ArtefactTemplateCategoryName], [CodeGenTemplateSourceId],
        ISNULL([ParentArtefactTemplateCategoryId], 0) AS ParentArtefactTemplateCategoryId, [IsActive], [IsEnabled], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactTemplateCategory]
    WHERE [ArtefactTemplateCategoryId] = @ArtefactTemplateCategoryId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateCategory_Insert]
    @ArtefactTemplateCategoryId INT OUTPUT,
    @ArtefactTemplateCategoryCode NVARCHAR(50),
    @ArtefactTemplateCategoryName NVARCHAR(150),
    @CodeGenTemplateSourceId INT,
    @ParentArtefactTemplateCategoryId INT,
    @IsActive BIT,
    @IsEnabled BIT,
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
        INSERT INTO [dbo].[ArtefactTemplateCategory] ([ArtefactTemplateCategoryCode], [ArtefactTemplateCategoryName], [CodeGenTemplateSourceId], [ParentArtefactTemplateCategoryId], [IsActive], [IsEnabled], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactTemplateCategoryCode, @ArtefactTemplateCategoryName, @CodeGenTemplateSourceId, NULLIF(@ParentArtefactTemplateCategoryId, 0), @IsActive, @IsEnabled, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactTemplateCategoryId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateCategory_Update]
    @ArtefactTemplateCategoryId INT OUTPUT,
    @ArtefactTemplateCategoryCode NVARCHAR(50),
    @ArtefactTemplateCategoryName NVARCHAR(150),
    @CodeGenTemplateSourceId INT,
    @ParentArtefactTemplateCategoryId INT,
    @IsActive BIT,
    @IsEnabled BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactTemplateCategory] WHERE [ArtefactTemplateCategoryId] = @ArtefactTemplateCategoryId) RETURN 2;
        UPDATE [dbo].[ArtefactTemplateCategory]
        SET [ArtefactTemplateCategoryCode] = @ArtefactTemplateCategoryCode, [ArtefactTemplateCategoryName] = @ArtefactTemplateCategoryName, [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId, [ParentArtefactTemplateCategoryId] = NULLIF(@ParentArtefactTemplateCategoryId, 0), [IsActive] = @IsActive, [IsEnabled] = @IsEnabled, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactTemplateCategoryId] = @ArtefactTemplateCategoryId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactTemplateCategory] WHERE [ArtefactTemplateCategoryId] = @ArtefactTemplateCategoryId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateCategory_Delete]
    @ArtefactTemplateCategoryId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactTemplateCategory] WHERE [ArtefactTemplateCategoryId] = @ArtefactTemplateCategoryId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT t.[ArtefactTemplateId], ISNULL(t.[CodeGenTemplateSourceId], 0) AS CodeGenTemplateSourceId, ISNULL(s.[CodeGenTemplateSourceCode], N'') AS CodeGenTemplateSourceCode,
        t.[ArtefactTemplateCode], t.[ArtefactTemplateName], t.[ArtefactTemplateDescription], t.[ArtefactTypeId], t.[RequiresDataStructure]
    FROM [dbo].[ArtefactTemplate] t
    LEFT JOIN [dbo].[CodeGenTemplateSource] s ON s.[CodeGenTemplateSourceId] = t.[CodeGenTemplateSourceId]
    ORDER BY t.[ArtefactTemplateName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateTree_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT c.[ArtefactTemplateCategoryId] AS NodeId, ISNULL(c.[ParentArtefactTemplateCategoryId], 0) AS ParentNodeId, c.[ArtefactTemplateCategoryName] AS NodeName,
        0 AS NodeTypeId, 0 AS ArtefactTypeId, CAST(0 AS BIT) AS RequiresDataStructure, c.[IsEnabled], CASE WHEN p1.[ArtefactTemplateCategoryId] IS NULL THEN 0 WHEN p2.[ArtefactTemplateCategoryId] IS NULL THEN 1 WHEN p3.[ArtefactTemplateCategoryId] IS NULL THEN 2 WHEN p4.[ArtefactTemplateCategoryId] IS NULL THEN 3 WHEN p5.[ArtefactTemplateCategoryId] IS NULL THEN 4 WHEN p6.[ArtefactTemplateCategoryId] IS NULL THEN 5 WHEN p7.[ArtefactTemplateCategoryId] IS NULL THEN 6 ELSE 7 END AS NodeDepth, c.[Sequence] AS [Sequence]
    FROM [dbo].[ArtefactTemplateCategory] c
    LEFT JOIN [dbo].[ArtefactTemplateCategory] p1 ON p1.[ArtefactTemplateCategoryId] = c.[ParentArtefactTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactTemplateCategory] p2 ON p2.[ArtefactTemplateCategoryId] = p1.[ParentArtefactTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactTemplateCategory] p3 ON p3.[ArtefactTemplateCategoryId] = p2.[ParentArtefactTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactTemplateCategory] p4 ON p4.[ArtefactTemplateCategoryId] = p3.[ParentArtefactTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactTemplateCategory] p5 ON p5.[ArtefactTemplateCategoryId] = p4.[ParentArtefactTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactTemplateCategory] p6 ON p6.[ArtefactTemplateCategoryId] = p5.[ParentArtefactTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactTemplateCategory] p7 ON p7.[ArtefactTemplateCategoryId] = p6.[ParentArtefactTemplateCategoryId]
    WHERE c.[IsActive] = 1
    UNION ALL
    SELECT t.[ArtefactTemplateId], t.[ArtefactTemplateCategoryId], t.[ArtefactTemplateName],
        1, CAST(t.[ArtefactTypeId] AS INT), t.[RequiresDataStructure], t.[IsEnabled], 0, t.[Sequence]
    FROM [dbo].[ArtefactTemplate] t
    WHERE t.[IsActive] = 1
    ORDER BY NodeTypeId, NodeDepth, [Sequence], NodeName;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplate_Fetch]
    @ArtefactTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT t.[ArtefactTemplateId], ISNULL(t.[CodeGenTemplateSourceId], 0) AS CodeGenTemplateSourceId, ISNULL(s.[CodeGenTemplateSourceCode], N'') AS CodeGenTemplateSourceCode,
        t.[ArtefactTemplateCode], t.[ArtefactTemplateName], t.[ArtefactTemplateDescription], t.[ArtefactTypeId], t.[RequiresDataStructure],
        t.[GenerationTemplatePath], t.[DocumentationTemplatePath], t.[PrimaryGenerationLanguageCode], t.[ArtefactNameTemplate], t.[ArtefactSummaryTemplate],
        t.[OutputNameTemplate], t.[OutputEncodingId], t.[ArtefactTemplateCategoryId], t.[IsActive], t.[IsEnabled], t.[Sequence],
        t.[CreatedAt], t.[CreatedBy], t.[UpdatedAt], t.[UpdatedBy]
    FROM [dbo].[ArtefactTemplate] t
    LEFT JOIN [dbo].[CodeGenTemplateSource] s ON s.[CodeGenTemplateSourceId] = t.[CodeGenTemplateSourceId]
    WHERE t.[ArtefactTemplateId] = @ArtefactTemplateId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplate_Insert]
    @ArtefactTemplateId INT OUTPUT,
    @ArtefactTemplateCode NVARCHAR(100),
    @ArtefactTemplateName NVARCHAR(100),
    @ArtefactTemplateDescription NVARCHAR(250),
    @ArtefactTypeId TINYINT,
    @CodeGenTemplateSourceId INT,
    @RequiresDataStructure BIT,
    @GenerationTemplatePath NVARCHAR(1000),
    @DocumentationTemplatePath NVARCHAR(1000),
    @PrimaryGenerationLanguageCode NVARCHAR(50),
    @ArtefactNameTemplate NVARCHAR(1000),
    @ArtefactSummaryTemplate NVARCHAR(500),
    @OutputNameTemplate NVARCHAR(1000),
    @OutputEncodingId SMALLINT,
    @ArtefactTemplateCategoryId INT,
    @IsActive BIT,
    @IsEnabled BIT,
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
        INSERT INTO [dbo].[ArtefactTemplate] ([ArtefactTemplateCode], [ArtefactTemplateName], [ArtefactTemplateDescription], [ArtefactTypeId], [CodeGenTemplateSourceId], [RequiresDataStructure], [GenerationTemplatePath], [DocumentationTemplatePath], [PrimaryGenerationLanguageCode], [ArtefactNameTemplate], [ArtefactSummaryTemplate], [OutputNameTemplate], [OutputEncodingId], [ArtefactTemplateCategoryId], [IsActive], [IsEnabled], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactTemplateCode, @ArtefactTemplateName, @ArtefactTemplateDescription, @ArtefactTypeId, NULLIF(@CodeGenTemplateSourceId, 0), @RequiresDataStructure, @GenerationTemplatePath, @DocumentationTemplatePath, @PrimaryGenerationLanguageCode, @ArtefactNameTemplate, @ArtefactSummaryTemplate, @OutputNameTemplate, @OutputEncodingId, @ArtefactTemplateCategoryId, @IsActive, @IsEnabled, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactTemplateId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplate_Update]
    @ArtefactTemplateId INT OUTPUT,
    @ArtefactTemplateCode NVARCHAR(100),
    @ArtefactTemplateName NVARCHAR(100),
    @ArtefactTemplateDescription NVARCHAR(250),
    @ArtefactTypeId TINYINT,
    @CodeGenTemplateSourceId INT,
    @RequiresDataStructure BIT,
    @GenerationTemplatePath NVARCHAR(1000),
    @DocumentationTemplatePath NVARCHAR(1000),
    @PrimaryGenerationLanguageCode NVARCHAR(50),
    @ArtefactNameTemplate NVARCHAR(1000),
    @ArtefactSummaryTemplate NVARCHAR(500),
    @OutputNameTemplate NVARCHAR(1000),
    @OutputEncodingId SMALLINT,
    @ArtefactTemplateCategoryId INT,
    @IsActive BIT,
    @IsEnabled BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactTemplate] WHERE [ArtefactTemplateId] = @ArtefactTemplateId) RETURN 2;
        UPDATE [dbo].[ArtefactTemplate]
        SET [ArtefactTemplateCode] = @ArtefactTemplateCode, [ArtefactTemplateName] = @ArtefactTemplateName, [ArtefactTemplateDescription] = @ArtefactTemplateDescription, [ArtefactTypeId] = @ArtefactTypeId, [CodeGenTemplateSourceId] = NULLIF(@CodeGenTemplateSourceId, 0), [RequiresDataStructure] = @RequiresDataStructure, [GenerationTemplatePath] = @GenerationTemplatePath, [DocumentationTemplatePath] = @DocumentationTemplatePath, [PrimaryGenerationLanguageCode] = @PrimaryGenerationLanguageCode, [ArtefactNameTemplate] = @ArtefactNameTemplate, [ArtefactSummaryTemplate] = @ArtefactSummaryTemplate, [OutputNameTemplate] = @OutputNameTemplate, [OutputEncodingId] = @OutputEncodingId, [ArtefactTemplateCategoryId] = @ArtefactTemplateCategoryId, [IsActive] = @IsActive, [IsEnabled] = @IsEnabled, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactTemplateId] = @ArtefactTemplateId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactTemplate] WHERE [ArtefactTemplateId] = @ArtefactTemplateId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplate_Delete]
    @ArtefactTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF EXISTS (SELECT 1 FROM [dbo].[ArtefactSetTemplateBatchMember] WHERE [ArtefactTemplateId] = @ArtefactTemplateId) RETURN 1;
        IF EXISTS (SELECT 1 FROM [dbo].[Artefact] WHERE [ArtefactTemplateId] = @ArtefactTemplateId) RETURN 1;
        DELETE FROM [dbo].[ArtefactTemplateHelper] WHERE [ArtefactTemplateId] = @ArtefactTemplateId;
        DELETE FROM [dbo].[ArtefactTemplateProperty] WHERE [ArtefactTemplateId] = @ArtefactTemplateId;
        DELETE FROM [dbo].[ArtefactTemplate] WHERE [ArtefactTemplateId] = @ArtefactTemplateId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateSummaryInfo_Fetch]
    @ArtefactTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactTemplateId], [PrimaryGenerationLanguageCode], [OutputEncodingId]
    FROM [dbo].[ArtefactTemplate]
    WHERE [ArtefactTemplateId] = @ArtefactTemplateId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateAndSource_Fetch]
    @ArtefactTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT t.[ArtefactTemplateId], t.[GenerationTemplatePath], ISNULL(t.[CodeGenTemplateSourceId], 0) AS CodeGenTemplateSourceId, s.[CodeGenTemplateSourceTypeId],
        s.[SourcePath] AS CodeGenTemplateSourcePath, s.[SourceSubPath] AS CodeGenTemplateSourceSubPath, s.[IsEnabled]
    FROM [dbo].[ArtefactTemplate] t
    LEFT JOIN [dbo].[CodeGenTemplateSource] s ON s.[CodeGenTemplateSourceId] = t.[CodeGenTemplateSourceId]
    WHERE t.[ArtefactTemplateId] = @ArtefactTemplateId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplatePropertyList_Fetch]
    @ArtefactTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactTemplatePropertyId], [ArtefactTemplateId], [PropertyName], [PropertyFriendlyName], [PropertyDecription], [DefaultValueTemplate], [ValidationRulesXML], [AllowedValuesXML], [ArtefactPropertyEditorTypeId], [Sequence], [IsActive], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactTemplateProperty]
    WHERE [ArtefactTemplateId] = @ArtefactTemplateId
    ORDER BY [Sequence], [ArtefactTemplatePropertyId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateProperty_Insert]
    @ArtefactTemplatePropertyId INT OUTPUT,
    @ArtefactTemplateId INT,
    @PropertyName NVARCHAR(100),
    @PropertyFriendlyName NVARCHAR(150),
    @PropertyDecription NVARCHAR(250),
    @DefaultValueTemplate NVARCHAR(MAX),
    @ValidationRulesXML NVARCHAR(MAX),
    @AllowedValuesXML NVARCHAR(MAX),
    @ArtefactPropertyEditorTypeId SMALLINT,
    @Sequence INT,
    @IsActive BIT,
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
        INSERT INTO [dbo].[ArtefactTemplateProperty] ([ArtefactTemplateId], [PropertyName], [PropertyFriendlyName], [PropertyDecription], [DefaultValueTemplate], [ValidationRulesXML], [AllowedValuesXML], [ArtefactPropertyEditorTypeId], [Sequence], [IsActive], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactTemplateId, @PropertyName, @PropertyFriendlyName, @PropertyDecription, @DefaultValueTemplate, @ValidationRulesXML, @AllowedValuesXML, @ArtefactPropertyEditorTypeId, @Sequence, @IsActive, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactTemplatePropertyId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateProperty_Update]
    @ArtefactTemplatePropertyId INT OUTPUT,
    @ArtefactTemplateId INT,
    @PropertyName NVARCHAR(100),
    @PropertyFriendlyName NVARCHAR(150),
    @PropertyDecription NVARCHAR(250),
    @DefaultValueTemplate NVARCHAR(MAX),
    @ValidationRulesXML NVARCHAR(MAX),
    @AllowedValuesXML NVARCHAR(MAX),
    @ArtefactPropertyEditorTypeId SMALLINT,
    @Sequence INT,
    @IsActive BIT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactTemplateProperty] WHERE [ArtefactTemplatePropertyId] = @ArtefactTemplatePropertyId) RETURN 2;
        UPDATE [dbo].[ArtefactTemplateProperty]
        SET [ArtefactTemplateId] = @ArtefactTemplateId, [PropertyName] = @PropertyName, [PropertyFriendlyName] = @PropertyFriendlyName, [PropertyDecription] = @PropertyDecription, [DefaultValueTemplate] = @DefaultValueTemplate, [ValidationRulesXML] = @ValidationRulesXML, [AllowedValuesXML] = @AllowedValuesXML, [ArtefactPropertyEditorTypeId] = @ArtefactPropertyEditorTypeId, [Sequence] = @Sequence, [IsActive] = @IsActive, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactTemplatePropertyId] = @ArtefactTemplatePropertyId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactTemplateProperty] WHERE [ArtefactTemplatePropertyId] = @ArtefactTemplatePropertyId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelperTypeList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT h.[ArtefactTemplateHelperTypeId], h.[CodeGenTemplateSourceId], h.[ArtefactTemplateHelperTypeCode], h.[ArtefactTemplateHelperTypeKnownAsName], h.[ArtefactTemplateHelperTypeFullTypeName], s.[CodeGenTemplateSourceCode]
    FROM [dbo].[ArtefactTemplateHelperType] h
    INNER JOIN [dbo].[CodeGenTemplateSource] s ON s.[CodeGenTemplateSourceId] = h.[CodeGenTemplateSourceId]
    ORDER BY h.[ArtefactTemplateHelperTypeKnownAsName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelperType_Fetch]
    @ArtefactTemplateHelperTypeId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactTemplateHelperTypeId], [CodeGenTemplateSourceId], [ArtefactTemplateHelperTypeCode], [ArtefactTemplateHelperTypeKnownAsName], [ArtefactTemplateHelperTypeFullTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactTemplateHelperType]
    WHERE [ArtefactTemplateHelperTypeId] = @ArtefactTemplateHelperTypeId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelperType_Insert]
    @ArtefactTemplateHelperTypeId INT OUTPUT,
    @CodeGenTemplateSourceId INT,
    @ArtefactTemplateHelperTypeCode NVARCHAR(250),
    @ArtefactTemplateHelperTypeKnownAsName NVARCHAR(200),
    @ArtefactTemplateHelperTypeFullTypeName NVARCHAR(1000),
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
        INSERT INTO [dbo].[ArtefactTemplateHelperType] ([CodeGenTemplateSourceId], [ArtefactTemplateHelperTypeCode], [ArtefactTemplateHelperTypeKnownAsName], [ArtefactTemplateHelperTypeFullTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@CodeGenTemplateSourceId, @ArtefactTemplateHelperTypeCode, @ArtefactTemplateHelperTypeKnownAsName, @ArtefactTemplateHelperTypeFullTypeName, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactTemplateHelperTypeId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelperType_Update]
    @ArtefactTemplateHelperTypeId INT OUTPUT,
    @CodeGenTemplateSourceId INT,
    @ArtefactTemplateHelperTypeCode NVARCHAR(250),
    @ArtefactTemplateHelperTypeKnownAsName NVARCHAR(200),
    @ArtefactTemplateHelperTypeFullTypeName NVARCHAR(1000),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactTemplateHelperType] WHERE [ArtefactTemplateHelperTypeId] = @ArtefactTemplateHelperTypeId) RETURN 2;
        UPDATE [dbo].[ArtefactTemplateHelperType]
        SET [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId, [ArtefactTemplateHelperTypeCode] = @ArtefactTemplateHelperTypeCode, [ArtefactTemplateHelperTypeKnownAsName] = @ArtefactTemplateHelperTypeKnownAsName, [ArtefactTemplateHelperTypeFullTypeName] = @ArtefactTemplateHelperTypeFullTypeName, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactTemplateHelperTypeId] = @ArtefactTemplateHelperTypeId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactTemplateHelperType] WHERE [ArtefactTemplateHelperTypeId] = @ArtefactTemplateHelperTypeId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelperType_Delete]
    @ArtefactTemplateHelperTypeId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactTemplateHelperType] WHERE [ArtefactTemplateHelperTypeId] = @ArtefactTemplateHelperTypeId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelperList_Fetch]
    @ArtefactTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactTemplateHelperId], [ArtefactTemplateId], [ArtefactTemplateHelperTypeId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactTemplateHelper]
    WHERE [ArtefactTemplateId] = @ArtefactTemplateId
    ORDER BY [ArtefactTemplateHelperId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelper_Insert]
    @ArtefactTemplateHelperId INT OUTPUT,
    @ArtefactTemplateId INT,
    @ArtefactTemplateHelperTypeId INT,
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
        INSERT INTO [dbo].[ArtefactTemplateHelper] ([ArtefactTemplateId], [ArtefactTemplateHelperTypeId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactTemplateId, @ArtefactTemplateHelperTypeId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactTemplateHelperId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelper_Update]
    @ArtefactTemplateHelperId INT OUTPUT,
    @ArtefactTemplateId INT,
    @ArtefactTemplateHelperTypeId INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactTemplateHelper] WHERE [ArtefactTemplateHelperId] = @ArtefactTemplateHelperId) RETURN 2;
        UPDATE [dbo].[ArtefactTemplateHelper]
        SET [ArtefactTemplateId] = @ArtefactTemplateId, [ArtefactTemplateHelperTypeId] = @ArtefactTemplateHelperTypeId, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactTemplateHelperId] = @ArtefactTemplateHelperId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactTemplateHelper] WHERE [ArtefactTemplateHelperId] = @ArtefactTemplateHelperId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelper_Delete]
    @ArtefactTemplateHelperId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactTemplateHelper] WHERE [ArtefactTemplateHelperId] = @ArtefactTemplateHelperId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactTemplateHelperInfoList_Fetch]
    @ArtefactTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT h.[ArtefactTemplateHelperId], h.[ArtefactTemplateId], s.[CodeGenTemplateSourceCode],
        ht.[ArtefactTemplateHelperTypeCode], ht.[ArtefactTemplateHelperTypeKnownAsName], ht.[ArtefactTemplateHelperTypeFullTypeName]
    FROM [dbo].[ArtefactTemplateHelper] h
    INNER JOIN [dbo].[ArtefactTemplateHelperType] ht ON ht.[ArtefactTemplateHelperTypeId] = h.[ArtefactTemplateHelperTypeId]
    INNER JOIN [dbo].[CodeGenTemplateSource] s ON s.[CodeGenTemplateSourceId] = ht.[CodeGenTemplateSourceId]
    WHERE h.[ArtefactTemplateId] = @ArtefactTemplateId
    ORDER BY h.[ArtefactTemplateHelperId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateCategoryList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplateCategoryId], [ArtefactSetTemplateCategoryCode], [ArtefactSetTemplateCategoryName],
        ISNULL([ParentArtefactSetTemplateCategoryId], 0) AS ParentArtefactSetTemplateCategoryId, [CodeGenTemplateSourceId], [IsActive], [IsEnabled], [Sequence]
    FROM [dbo].[ArtefactSetTemplateCategory]
    ORDER BY [Sequence], [ArtefactSetTemplateCategoryName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateCategory_Fetch]
    @ArtefactSetTemplateCategoryId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplateCategoryId], [ArtefactSetTemplateCategoryCode], [ArtefactSetTemplateCategoryName],
        ISNULL([ParentArtefactSetTemplateCategoryId], 0) AS ParentArtefactSetTemplateCategoryId, [CodeGenTemplateSourceId], [IsActive], [IsEnabled], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactSetTemplateCategory]
    WHERE [ArtefactSetTemplateCategoryId] = @ArtefactSetTemplateCategoryId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateCategory_Insert]
    @ArtefactSetTemplateCategoryId INT OUTPUT,
    @ArtefactSetTemplateCategoryCode NVARCHAR(50),
    @ArtefactSetTemplateCategoryName NVARCHAR(150),
    @ParentArtefactSetTemplateCategoryId INT,
    @CodeGenTemplateSourceId INT,
    @IsActive BIT,
    @IsEnabled BIT,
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
        INSERT INTO [dbo].[ArtefactSetTemplateCategory] ([ArtefactSetTemplateCategoryCode], [ArtefactSetTemplateCategoryName], [ParentArtefactSetTemplateCategoryId], [CodeGenTemplateSourceId], [IsActive], [IsEnabled], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactSetTemplateCategoryCode, @ArtefactSetTemplateCategoryName, NULLIF(@ParentArtefactSetTemplateCategoryId, 0), @CodeGenTemplateSourceId, @IsActive, @IsEnabled, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactSetTemplateCategoryId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateCategory_Update]
    @ArtefactSetTemplateCategoryId INT OUTPUT,
    @ArtefactSetTemplateCategoryCode NVARCHAR(50),
    @ArtefactSetTemplateCategoryName NVARCHAR(150),
    @ParentArtefactSetTemplateCategoryId INT,
    @CodeGenTemplateSourceId INT,
    @IsActive BIT,
    @IsEnabled BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactSetTemplateCategory] WHERE [ArtefactSetTemplateCategoryId] = @ArtefactSetTemplateCategoryId) RETURN 2;
        UPDATE [dbo].[ArtefactSetTemplateCategory]
        SET [ArtefactSetTemplateCategoryCode] = @ArtefactSetTemplateCategoryCode, [ArtefactSetTemplateCategoryName] = @ArtefactSetTemplateCategoryName, [ParentArtefactSetTemplateCategoryId] = NULLIF(@ParentArtefactSetTemplateCategoryId, 0), [CodeGenTemplateSourceId] = @CodeGenTemplateSourceId, [IsActive] = @IsActive, [IsEnabled] = @IsEnabled, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactSetTemplateCategoryId] = @ArtefactSetTemplateCategoryId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactSetTemplateCategory] WHERE [ArtefactSetTemplateCategoryId] = @ArtefactSetTemplateCategoryId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateCategory_Delete]
    @ArtefactSetTemplateCategoryId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactSetTemplateCategory] WHERE [ArtefactSetTemplateCategoryId] = @ArtefactSetTemplateCategoryId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
-- Read by the set-template tree (categories and template sets) and the category tree (also batches, with the
-- artefact type of their top-level members). Category node ids are negated, keeping them apart from template set ids.
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateTree_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT -c.[ArtefactSetTemplateCategoryId] AS NodeId, -ISNULL(c.[ParentArtefactSetTemplateCategoryId], 0) AS ParentNodeId,
        c.[ArtefactSetTemplateCategoryName] AS NodeName, 0 AS NodeTypeId, 0 AS ArtefactTypeId, CASE WHEN p1.[ArtefactSetTemplateCategoryId] IS NULL THEN 0 WHEN p2.[ArtefactSetTemplateCategoryId] IS NULL THEN 1 WHEN p3.[ArtefactSetTemplateCategoryId] IS NULL THEN 2 WHEN p4.[ArtefactSetTemplateCategoryId] IS NULL THEN 3 WHEN p5.[ArtefactSetTemplateCategoryId] IS NULL THEN 4 WHEN p6.[ArtefactSetTemplateCategoryId] IS NULL THEN 5 WHEN p7.[ArtefactSetTemplateCategoryId] IS NULL THEN 6 ELSE 7 END AS NodeDepth, c.[Sequence] AS [Sequence]
    FROM [dbo].[ArtefactSetTemplateCategory] c
    LEFT JOIN [dbo].[ArtefactSetTemplateCategory] p1 ON p1.[ArtefactSetTemplateCategoryId] = c.[ParentArtefactSetTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactSetTemplateCategory] p2 ON p2.[ArtefactSetTemplateCategoryId] = p1.[ParentArtefactSetTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactSetTemplateCategory] p3 ON p3.[ArtefactSetTemplateCategoryId] = p2.[ParentArtefactSetTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactSetTemplateCategory] p4 ON p4.[ArtefactSetTemplateCategoryId] = p3.[ParentArtefactSetTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactSetTemplateCategory] p5 ON p5.[ArtefactSetTemplateCategoryId] = p4.[ParentArtefactSetTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactSetTemplateCategory] p6 ON p6.[ArtefactSetTemplateCategoryId] = p5.[ParentArtefactSetTemplateCategoryId]
    LEFT JOIN [dbo].[ArtefactSetTemplateCategory] p7 ON p7.[ArtefactSetTemplateCategoryId] = p6.[ParentArtefactSetTemplateCategoryId]
    WHERE c.[IsActive] = 1
    UNION ALL
    SELECT s.[ArtefactSetTemplateId], -s.[ArtefactSetTemplateCategoryId], s.[ArtefactSetTemplateName], 1, 0, 0, s.[Sequence]
    FROM [dbo].[ArtefactSetTemplate] s
    INNER JOIN [dbo].[ArtefactSetTemplateCategory] c ON c.[ArtefactSetTemplateCategoryId] = s.[ArtefactSetTemplateCategoryId]
    WHERE c.[IsActive] = 1
    UNION ALL
    SELECT b.[ArtefactSetTemplateBatchId], b.[ArtefactSetTemplateId], b.[ArtefactSetTemplateBatchName], 2,
        ISNULL((SELECT CAST(MIN(t.[ArtefactTypeId]) AS INT) FROM [dbo].[ArtefactSetTemplateBatchMember] m
            INNER JOIN [dbo].[ArtefactTemplate] t ON t.[ArtefactTemplateId] = m.[ArtefactTemplateId]
            WHERE m.[ArtefactSetTemplateBatchId] = b.[ArtefactSetTemplateBatchId] AND m.[ParentArtefactSetTemplateBatchMemberId] IS NULL AND m.[IsActive] = 1), 0),
        0, b.[Sequence]
    FROM [dbo].[ArtefactSetTemplateBatch] b
    INNER JOIN [dbo].[ArtefactSetTemplate] s ON s.[ArtefactSetTemplateId] = b.[ArtefactSetTemplateId]
    INNER JOIN [dbo].[ArtefactSetTemplateCategory] c ON c.[ArtefactSetTemplateCategoryId] = s.[ArtefactSetTemplateCategoryId]
    WHERE b.[IsActive] = 1 AND c.[IsActive] = 1
    ORDER BY NodeTypeId, NodeDepth, [Sequence], NodeName;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplateId], [ArtefactSetTemplateCode], [ArtefactSetTemplateName], [ArtefactSetTemplateDescription], [ArtefactTemplateSourceId], [ArtefactSetTemplateCategoryId]
    FROM [dbo].[ArtefactSetTemplate]
    ORDER BY [Sequence], [ArtefactSetTemplateName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplate_Fetch]
    @ArtefactSetTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplateId], [ArtefactSetTemplateCode], [ArtefactSetTemplateName], [ArtefactSetTemplateDescription], [ArtefactTemplateSourceId], [ArtefactSetTemplateCategoryId], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactSetTemplate]
    WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplate_Insert]
    @ArtefactSetTemplateId INT OUTPUT,
    @ArtefactSetTemplateCode NVARCHAR(100),
    @ArtefactSetTemplateName NVARCHAR(100),
    @ArtefactSetTemplateDescription NVARCHAR(250),
    @ArtefactTemplateSourceId INT,
    @ArtefactSetTemplateCategoryId INT,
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
        INSERT INTO [dbo].[ArtefactSetTemplate] ([ArtefactSetTemplateCode], [ArtefactSetTemplateName], [ArtefactSetTemplateDescription], [ArtefactTemplateSourceId], [ArtefactSetTemplateCategoryId], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactSetTemplateCode, @ArtefactSetTemplateName, @ArtefactSetTemplateDescription, @ArtefactTemplateSourceId, @ArtefactSetTemplateCategoryId, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactSetTemplateId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplate_Update]
    @ArtefactSetTemplateId INT OUTPUT,
    @ArtefactSetTemplateCode NVARCHAR(100),
    @ArtefactSetTemplateName NVARCHAR(100),
    @ArtefactSetTemplateDescription NVARCHAR(250),
    @ArtefactTemplateSourceId INT,
    @ArtefactSetTemplateCategoryId INT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactSetTemplate] WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId) RETURN 2;
        UPDATE [dbo].[ArtefactSetTemplate]
        SET [ArtefactSetTemplateCode] = @ArtefactSetTemplateCode, [ArtefactSetTemplateName] = @ArtefactSetTemplateName, [ArtefactSetTemplateDescription] = @ArtefactSetTemplateDescription, [ArtefactTemplateSourceId] = @ArtefactTemplateSourceId, [ArtefactSetTemplateCategoryId] = @ArtefactSetTemplateCategoryId, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactSetTemplate] WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplate_Delete]
    @ArtefactSetTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] WHERE [ArtefactSetTemplateBatchMemberId] IN
            (SELECT m.[ArtefactSetTemplateBatchMemberId] FROM [dbo].[ArtefactSetTemplateBatchMember] m
            INNER JOIN [dbo].[ArtefactSetTemplateBatch] b ON b.[ArtefactSetTemplateBatchId] = m.[ArtefactSetTemplateBatchId]
            WHERE b.[ArtefactSetTemplateId] = @ArtefactSetTemplateId);
        DELETE FROM [dbo].[ArtefactSetTemplateBatchMember] WHERE [ArtefactSetTemplateBatchId] IN
            (SELECT [ArtefactSetTemplateBatchId] FROM [dbo].[ArtefactSetTemplateBatch] WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId);
        DELETE FROM [dbo].[ArtefactSetTemplateBatch] WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId;
        DELETE FROM [dbo].[ArtefactSetTemplateProperty] WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId;
        DELETE FROM [dbo].[ArtefactSetTemplate] WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplatePropertyList_Fetch]
    @ArtefactSetTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplatePropertyId], [ArtefactSetTemplateId], [PropertyName], [PropertyFriendlyName], [PropertyDescription], [DefaultValueTemplate], [ValidationRulesXML], [AllowedValuesXML], [ArtefactSetPropertyEditorTypeId], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactSetTemplateProperty]
    WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId
    ORDER BY [Sequence], [ArtefactSetTemplatePropertyId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateProperty_Insert]
    @ArtefactSetTemplatePropertyId INT OUTPUT,
    @ArtefactSetTemplateId INT,
    @PropertyName NVARCHAR(100),
    @PropertyFriendlyName NVARCHAR(150),
    @PropertyDescription NVARCHAR(250),
    @DefaultValueTemplate NVARCHAR(MAX),
    @ValidationRulesXML NVARCHAR(MAX),
    @AllowedValuesXML NVARCHAR(MAX),
    @ArtefactSetPropertyEditorTypeId SMALLINT,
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
        INSERT INTO [dbo].[ArtefactSetTemplateProperty] ([ArtefactSetTemplateId], [PropertyName], [PropertyFriendlyName], [PropertyDescription], [DefaultValueTemplate], [ValidationRulesXML], [AllowedValuesXML], [ArtefactSetPropertyEditorTypeId], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactSetTemplateId, @PropertyName, @PropertyFriendlyName, @PropertyDescription, @DefaultValueTemplate, @ValidationRulesXML, @AllowedValuesXML, @ArtefactSetPropertyEditorTypeId, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactSetTemplatePropertyId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateProperty_Update]
    @ArtefactSetTemplatePropertyId INT OUTPUT,
    @ArtefactSetTemplateId INT,
    @PropertyName NVARCHAR(100),
    @PropertyFriendlyName NVARCHAR(150),
    @PropertyDescription NVARCHAR(250),
    @DefaultValueTemplate NVARCHAR(MAX),
    @ValidationRulesXML NVARCHAR(MAX),
    @AllowedValuesXML NVARCHAR(MAX),
    @ArtefactSetPropertyEditorTypeId SMALLINT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactSetTemplateProperty] WHERE [ArtefactSetTemplatePropertyId] = @ArtefactSetTemplatePropertyId) RETURN 2;
        UPDATE [dbo].[ArtefactSetTemplateProperty]
        SET [ArtefactSetTemplateId] = @ArtefactSetTemplateId, [PropertyName] = @PropertyName, [PropertyFriendlyName] = @PropertyFriendlyName, [PropertyDescription] = @PropertyDescription, [DefaultValueTemplate] = @DefaultValueTemplate, [ValidationRulesXML] = @ValidationRulesXML, [AllowedValuesXML] = @AllowedValuesXML, [ArtefactSetPropertyEditorTypeId] = @ArtefactSetPropertyEditorTypeId, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactSetTemplatePropertyId] = @ArtefactSetTemplatePropertyId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactSetTemplateProperty] WHERE [ArtefactSetTemplatePropertyId] = @ArtefactSetTemplatePropertyId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateProperty_Delete]
    @ArtefactSetTemplatePropertyId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactSetTemplateProperty] WHERE [ArtefactSetTemplatePropertyId] = @ArtefactSetTemplatePropertyId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchList_Fetch]
    @ArtefactSetTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplateBatchId], [ArtefactSetTemplateBatchCode], [ArtefactSetTemplateBatchName], [ArtefactSetTemplateBatchDescription], [ArtefactSetTemplateId], [RequiresParent], [RequiresDataStructure], [IsActive], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactSetTemplateBatch]
    WHERE [ArtefactSetTemplateId] = @ArtefactSetTemplateId
    ORDER BY [Sequence], [ArtefactSetTemplateBatchId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatch_Fetch]
    @ArtefactSetTemplateBatchId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplateBatchId], [ArtefactSetTemplateBatchCode], [ArtefactSetTemplateBatchName], [ArtefactSetTemplateBatchDescription], [ArtefactSetTemplateId], [RequiresParent], [RequiresDataStructure], [IsActive], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactSetTemplateBatch]
    WHERE [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatch_Insert]
    @ArtefactSetTemplateBatchId INT OUTPUT,
    @ArtefactSetTemplateBatchCode NVARCHAR(100),
    @ArtefactSetTemplateBatchName NVARCHAR(100),
    @ArtefactSetTemplateBatchDescription NVARCHAR(250),
    @ArtefactSetTemplateId INT,
    @RequiresParent BIT,
    @RequiresDataStructure BIT,
    @IsActive BIT,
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
        INSERT INTO [dbo].[ArtefactSetTemplateBatch] ([ArtefactSetTemplateBatchCode], [ArtefactSetTemplateBatchName], [ArtefactSetTemplateBatchDescription], [ArtefactSetTemplateId], [RequiresParent], [RequiresDataStructure], [IsActive], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactSetTemplateBatchCode, @ArtefactSetTemplateBatchName, @ArtefactSetTemplateBatchDescription, @ArtefactSetTemplateId, @RequiresParent, @RequiresDataStructure, @IsActive, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactSetTemplateBatchId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatch_Update]
    @ArtefactSetTemplateBatchId INT OUTPUT,
    @ArtefactSetTemplateBatchCode NVARCHAR(100),
    @ArtefactSetTemplateBatchName NVARCHAR(100),
    @ArtefactSetTemplateBatchDescription NVARCHAR(250),
    @ArtefactSetTemplateId INT,
    @RequiresParent BIT,
    @RequiresDataStructure BIT,
    @IsActive BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactSetTemplateBatch] WHERE [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId) RETURN 2;
        UPDATE [dbo].[ArtefactSetTemplateBatch]
        SET [ArtefactSetTemplateBatchCode] = @ArtefactSetTemplateBatchCode, [ArtefactSetTemplateBatchName] = @ArtefactSetTemplateBatchName, [ArtefactSetTemplateBatchDescription] = @ArtefactSetTemplateBatchDescription, [ArtefactSetTemplateId] = @ArtefactSetTemplateId, [RequiresParent] = @RequiresParent, [RequiresDataStructure] = @RequiresDataStructure, [IsActive] = @IsActive, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactSetTemplateBatch] WHERE [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatch_Delete]
    @ArtefactSetTemplateBatchId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] WHERE [ArtefactSetTemplateBatchMemberId] IN
            (SELECT [ArtefactSetTemplateBatchMemberId] FROM [dbo].[ArtefactSetTemplateBatchMember] WHERE [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId);
        DELETE FROM [dbo].[ArtefactSetTemplateBatchMember] WHERE [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId;
        DELETE FROM [dbo].[ArtefactSetTemplateBatch] WHERE [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMemberList_Fetch]
    @ArtefactSetTemplateBatchId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT m.[ArtefactSetTemplateBatchMemberId], m.[ArtefactSetTemplateBatchMemberCode], m.[ArtefactSetTemplateBatchId],
        ISNULL(m.[ParentArtefactSetTemplateBatchMemberId], 0) AS ParentArtefactSetTemplateBatchMemberId, m.[ArtefactTemplateId], m.[ArtefactNameTemplate],
        m.[EditDuringCreation], m.[IsActive], m.[Sequence], m.[CreatedAt], m.[CreatedBy], m.[UpdatedAt], m.[UpdatedBy]
    FROM [dbo].[ArtefactSetTemplateBatchMember] m
    LEFT JOIN [dbo].[ArtefactSetTemplateBatchMember] p1 ON p1.[ArtefactSetTemplateBatchMemberId] = m.[ParentArtefactSetTemplateBatchMemberId]
    LEFT JOIN [dbo].[ArtefactSetTemplateBatchMember] p2 ON p2.[ArtefactSetTemplateBatchMemberId] = p1.[ParentArtefactSetTemplateBatchMemberId]
    LEFT JOIN [dbo].[ArtefactSetTemplateBatchMember] p3 ON p3.[ArtefactSetTemplateBatchMemberId] = p2.[ParentArtefactSetTemplateBatchMemberId]
    WHERE m.[ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId
    ORDER BY CASE WHEN p1.[ArtefactSetTemplateBatchMemberId] IS NULL THEN 0 WHEN p2.[ArtefactSetTemplateBatchMemberId] IS NULL THEN 1 WHEN p3.[ArtefactSetTemplateBatchMemberId] IS NULL THEN 2 ELSE 3 END, m.[Sequence], m.[ArtefactSetTemplateBatchMemberId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMember_Fetch]
    @ArtefactSetTemplateBatchMemberId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT m.[ArtefactSetTemplateBatchMemberId], m.[ArtefactSetTemplateBatchMemberCode], m.[ArtefactSetTemplateBatchId],
        ISNULL(m.[ParentArtefactSetTemplateBatchMemberId], 0) AS ParentArtefactSetTemplateBatchMemberId, m.[ArtefactTemplateId], m.[ArtefactNameTemplate],
        m.[EditDuringCreation], m.[IsActive], m.[Sequence], m.[CreatedAt], m.[CreatedBy], m.[UpdatedAt], m.[UpdatedBy]
    FROM [dbo].[ArtefactSetTemplateBatchMember] m
    WHERE m.[ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMember_Insert]
    @ArtefactSetTemplateBatchMemberId INT OUTPUT,
    @ArtefactSetTemplateBatchMemberCode NVARCHAR(100),
    @ArtefactSetTemplateBatchId INT,
    @ParentArtefactSetTemplateBatchMemberId INT,
    @ArtefactTemplateId INT,
    @ArtefactNameTemplate NVARCHAR(1000),
    @EditDuringCreation BIT,
    @IsActive BIT,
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
        INSERT INTO [dbo].[ArtefactSetTemplateBatchMember] ([ArtefactSetTemplateBatchMemberCode], [ArtefactSetTemplateBatchId], [ParentArtefactSetTemplateBatchMemberId], [ArtefactTemplateId], [ArtefactNameTemplate], [EditDuringCreation], [IsActive], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactSetTemplateBatchMemberCode, @ArtefactSetTemplateBatchId, NULLIF(@ParentArtefactSetTemplateBatchMemberId, 0), @ArtefactTemplateId, @ArtefactNameTemplate, @EditDuringCreation, @IsActive, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactSetTemplateBatchMemberId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMember_Update]
    @ArtefactSetTemplateBatchMemberId INT OUTPUT,
    @ArtefactSetTemplateBatchMemberCode NVARCHAR(100),
    @ArtefactSetTemplateBatchId INT,
    @ParentArtefactSetTemplateBatchMemberId INT,
    @ArtefactTemplateId INT,
    @ArtefactNameTemplate NVARCHAR(1000),
    @EditDuringCreation BIT,
    @IsActive BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactSetTemplateBatchMember] WHERE [ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId) RETURN 2;
        UPDATE [dbo].[ArtefactSetTemplateBatchMember]
        SET [ArtefactSetTemplateBatchMemberCode] = @ArtefactSetTemplateBatchMemberCode, [ArtefactSetTemplateBatchId] = @ArtefactSetTemplateBatchId, [ParentArtefactSetTemplateBatchMemberId] = NULLIF(@ParentArtefactSetTemplateBatchMemberId, 0), [ArtefactTemplateId] = @ArtefactTemplateId, [ArtefactNameTemplate] = @ArtefactNameTemplate, [EditDuringCreation] = @EditDuringCreation, [IsActive] = @IsActive, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactSetTemplateBatchMember] WHERE [ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMember_Delete]
    @ArtefactSetTemplateBatchMemberId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] WHERE [ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId;
        DELETE FROM [dbo].[ArtefactSetTemplateBatchMember] WHERE [ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMemberPropertyOverrideList_Fetch]
    @ArtefactSetTemplateBatchMemberId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [ArtefactSetTemplateBatchMemberPropertyOverrideId], [ArtefactSetTemplateBatchMemberId], [PropertyName], [DefaultValueTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride]
    WHERE [ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId
    ORDER BY [ArtefactSetTemplateBatchMemberPropertyOverrideId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMemberPropertyOverride_Insert]
    @ArtefactSetTemplateBatchMemberPropertyOverrideId INT OUTPUT,
    @ArtefactSetTemplateBatchMemberId INT,
    @PropertyName NVARCHAR(100),
    @DefaultValueTemplate NVARCHAR(MAX),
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
        INSERT INTO [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] ([ArtefactSetTemplateBatchMemberId], [PropertyName], [DefaultValueTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@ArtefactSetTemplateBatchMemberId, @PropertyName, @DefaultValueTemplate, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @ArtefactSetTemplateBatchMemberPropertyOverrideId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMemberPropertyOverride_Update]
    @ArtefactSetTemplateBatchMemberPropertyOverrideId INT OUTPUT,
    @ArtefactSetTemplateBatchMemberId INT,
    @PropertyName NVARCHAR(100),
    @DefaultValueTemplate NVARCHAR(MAX),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] WHERE [ArtefactSetTemplateBatchMemberPropertyOverrideId] = @ArtefactSetTemplateBatchMemberPropertyOverrideId) RETURN 2;
        UPDATE [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride]
        SET [ArtefactSetTemplateBatchMemberId] = @ArtefactSetTemplateBatchMemberId, [PropertyName] = @PropertyName, [DefaultValueTemplate] = @DefaultValueTemplate, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [ArtefactSetTemplateBatchMemberPropertyOverrideId] = @ArtefactSetTemplateBatchMemberPropertyOverrideId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] WHERE [ArtefactSetTemplateBatchMemberPropertyOverrideId] = @ArtefactSetTemplateBatchMemberPropertyOverrideId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spArtefactSetTemplateBatchMemberPropertyOverride_Delete]
    @ArtefactSetTemplateBatchMemberPropertyOverrideId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[ArtefactSetTemplateBatchMemberPropertyOverride] WHERE [ArtefactSetTemplateBatchMemberPropertyOverrideId] = @ArtefactSetTemplateBatchMemberPropertyOverrideId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructureTemplateList_Fetch]
    @DataStructureTemplatesetId TINYINT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [DataStructureTemplateId], [DataStructureTemplateName], [ContainsPII], [IncludeAuditFields]
    FROM [dbo].[DataStructureTemplate]
    WHERE @DataStructureTemplatesetId = 0 OR [DataStructureTemplateId] > 0
    ORDER BY [DataStructureTemplateName];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructureTemplate_Fetch]
    @DataStructureTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [DataStructureTemplateId], [DataStructureTemplateName], [ContainsPII], [IncludeAuditFields], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[DataStructureTemplate]
    WHERE [DataStructureTemplateId] = @DataStructureTemplateId;
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructureTemplate_Insert]
    @DataStructureTemplateId INT OUTPUT,
    @DataStructureTemplateName NVARCHAR(200),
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
        INSERT INTO [dbo].[DataStructureTemplate] ([DataStructureTemplateName], [ContainsPII], [IncludeAuditFields], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DataStructureTemplateName, @ContainsPII, @IncludeAuditFields, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DataStructureTemplateId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructureTemplate_Update]
    @DataStructureTemplateId INT OUTPUT,
    @DataStructureTemplateName NVARCHAR(200),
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
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DataStructureTemplate] WHERE [DataStructureTemplateId] = @DataStructureTemplateId) RETURN 2;
        UPDATE [dbo].[DataStructureTemplate]
        SET [DataStructureTemplateName] = @DataStructureTemplateName, [ContainsPII] = @ContainsPII, [IncludeAuditFields] = @IncludeAuditFields, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [DataStructureTemplateId] = @DataStructureTemplateId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[DataStructureTemplate] WHERE [DataStructureTemplateId] = @DataStructureTemplateId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataStructureTemplate_Delete]
    @DataStructureTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[FieldsetMemberTemplate] WHERE [FieldsetTemplateId] IN
            (SELECT [FieldsetTemplateId] FROM [dbo].[FieldsetTemplate] WHERE [DataStructureTemplateId] = @DataStructureTemplateId);
        DELETE FROM [dbo].[FieldsetTemplate] WHERE [DataStructureTemplateId] = @DataStructureTemplateId;
        DELETE FROM [dbo].[FieldTemplate] WHERE [DataStructureTemplateId] = @DataStructureTemplateId;
        DELETE FROM [dbo].[DataStructureTemplate] WHERE [DataStructureTemplateId] = @DataStructureTemplateId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldTemplateList_Fetch]
    @DataStructureTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [FieldTemplateId], [DataStructureTemplateId], [FieldNamingTemplate], [DataTypeId], [IsUnlimitedLength], [DataLength], [DefaultValue], [SpecialBehaviours], [IsRequired], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[FieldTemplate]
    WHERE [DataStructureTemplateId] = @DataStructureTemplateId
    ORDER BY [Sequence], [FieldTemplateId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldTemplate_Insert]
    @FieldTemplateId INT OUTPUT,
    @DataStructureTemplateId INT,
    @FieldNamingTemplate NVARCHAR(1000),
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
        INSERT INTO [dbo].[FieldTemplate] ([DataStructureTemplateId], [FieldNamingTemplate], [DataTypeId], [IsUnlimitedLength], [DataLength], [DefaultValue], [SpecialBehaviours], [IsRequired], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DataStructureTemplateId, @FieldNamingTemplate, @DataTypeId, @IsUnlimitedLength, @DataLength, @DefaultValue, @SpecialBehaviours, @IsRequired, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @FieldTemplateId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldTemplate_Update]
    @FieldTemplateId INT OUTPUT,
    @DataStructureTemplateId INT,
    @FieldNamingTemplate NVARCHAR(1000),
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
        IF NOT EXISTS (SELECT 1 FROM [dbo].[FieldTemplate] WHERE [FieldTemplateId] = @FieldTemplateId) RETURN 2;
        UPDATE [dbo].[FieldTemplate]
        SET [DataStructureTemplateId] = @DataStructureTemplateId, [FieldNamingTemplate] = @FieldNamingTemplate, [DataTypeId] = @DataTypeId, [IsUnlimitedLength] = @IsUnlimitedLength, [DataLength] = @DataLength, [DefaultValue] = @DefaultValue, [SpecialBehaviours] = @SpecialBehaviours, [IsRequired] = @IsRequired, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [FieldTemplateId] = @FieldTemplateId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[FieldTemplate] WHERE [FieldTemplateId] = @FieldTemplateId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldTemplate_Delete]
    @FieldTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[FieldsetMemberTemplate] WHERE [FieldTemplateId] = @FieldTemplateId;
        DELETE FROM [dbo].[FieldTemplate] WHERE [FieldTemplateId] = @FieldTemplateId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetTemplateList_Fetch]
    @DataStructureTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [FieldsetTemplateId], [DataStructureTemplateId], [FieldsetNamingTemplate], [FieldsetBehaviours], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
    FROM [dbo].[FieldsetTemplate]
    WHERE [DataStructureTemplateId] = @DataStructureTemplateId
    ORDER BY [Sequence], [FieldsetTemplateId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetTemplate_Insert]
    @FieldsetTemplateId INT OUTPUT,
    @DataStructureTemplateId INT,
    @FieldsetNamingTemplate NVARCHAR(1000),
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
        INSERT INTO [dbo].[FieldsetTemplate] ([DataStructureTemplateId], [FieldsetNamingTemplate], [FieldsetBehaviours], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DataStructureTemplateId, @FieldsetNamingTemplate, @FieldsetBehaviours, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @FieldsetTemplateId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetTemplate_Update]
    @FieldsetTemplateId INT OUTPUT,
    @DataStructureTemplateId INT,
    @FieldsetNamingTemplate NVARCHAR(1000),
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
        IF NOT EXISTS (SELECT 1 FROM [dbo].[FieldsetTemplate] WHERE [FieldsetTemplateId] = @FieldsetTemplateId) RETURN 2;
        UPDATE [dbo].[FieldsetTemplate]
        SET [DataStructureTemplateId] = @DataStructureTemplateId, [FieldsetNamingTemplate] = @FieldsetNamingTemplate, [FieldsetBehaviours] = @FieldsetBehaviours, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [FieldsetTemplateId] = @FieldsetTemplateId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[FieldsetTemplate] WHERE [FieldsetTemplateId] = @FieldsetTemplateId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetTemplate_Delete]
    @FieldsetTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[FieldsetMemberTemplate] WHERE [FieldsetTemplateId] = @FieldsetTemplateId;
        DELETE FROM [dbo].[FieldsetTemplate] WHERE [FieldsetTemplateId] = @FieldsetTemplateId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMemberTemplateList_Fetch]
    @FieldsetTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT m.[FieldsetMemberTemplateId], m.[FieldsetTemplateId], m.[FieldTemplateId], f.[FieldNamingTemplate], m.[Sequence],
        m.[CreatedAt], m.[CreatedBy], m.[UpdatedAt], m.[UpdatedBy]
    FROM [dbo].[FieldsetMemberTemplate] m
    INNER JOIN [dbo].[FieldTemplate] f ON f.[FieldTemplateId] = m.[FieldTemplateId]
    WHERE m.[FieldsetTemplateId] = @FieldsetTemplateId
    ORDER BY m.[Sequence], m.[FieldsetMemberTemplateId];
    RETURN 0;
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMemberTemplate_Insert]
    @FieldsetMemberTemplateId INT OUTPUT,
    @FieldsetTemplateId INT,
    @FieldTemplateId INT,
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
        INSERT INTO [dbo].[FieldsetMemberTemplate] ([FieldsetTemplateId], [FieldTemplateId], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@FieldsetTemplateId, @FieldTemplateId, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @FieldsetMemberTemplateId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMemberTemplate_Update]
    @FieldsetMemberTemplateId INT OUTPUT,
    @FieldsetTemplateId INT,
    @FieldTemplateId INT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[FieldsetMemberTemplate] WHERE [FieldsetMemberTemplateId] = @FieldsetMemberTemplateId) RETURN 2;
        UPDATE [dbo].[FieldsetMemberTemplate]
        SET [FieldsetTemplateId] = @FieldsetTemplateId, [FieldTemplateId] = @FieldTemplateId, [Sequence] = @Sequence, [UpdatedAt] = GETDATE(), [UpdatedBy] = @UpdatedBy
        WHERE [FieldsetMemberTemplateId] = @FieldsetMemberTemplateId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = (SELECT [UpdatedAt] FROM [dbo].[FieldsetMemberTemplate] WHERE [FieldsetMemberTemplateId] = @FieldsetMemberTemplateId);
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spFieldsetMemberTemplate_Delete]
    @FieldsetMemberTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[FieldsetMemberTemplate] WHERE [FieldsetMemberTemplateId] = @FieldsetMemberTemplateId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
GRANT EXECUTE ON [dbo].[spCodeGenTemplateSourceList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodeGenTemplateSource_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodeGenTemplateSource_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodeGenTemplateSource_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodeGenTemplateSource_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateCategoryList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateCategory_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateCategory_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateCategory_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateCategory_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateTree_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplate_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplate_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplate_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplate_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateSummaryInfo_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateAndSource_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplatePropertyList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateProperty_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateProperty_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelperTypeList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelperType_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelperType_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelperType_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelperType_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelperList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelper_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelper_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelper_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactTemplateHelperInfoList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateCategoryList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateCategory_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateCategory_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateCategory_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateCategory_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateTree_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplate_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplate_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplate_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplate_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplatePropertyList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateProperty_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateProperty_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateProperty_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatch_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatch_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatch_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatch_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMemberList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMember_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMember_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMember_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMember_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMemberPropertyOverrideList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMemberPropertyOverride_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMemberPropertyOverride_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spArtefactSetTemplateBatchMemberPropertyOverride_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructureTemplateList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructureTemplate_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructureTemplate_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructureTemplate_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataStructureTemplate_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldTemplateList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldTemplate_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldTemplate_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldTemplate_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetTemplateList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetTemplate_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetTemplate_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetTemplate_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMemberTemplateList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMemberTemplate_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMemberTemplate_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spFieldsetMemberTemplate_Delete] TO [UIRights];
GO
