-- Upgrade 002: settings: systems, coding standards, languages and their naming, data types, potential risks, design version statuses.
-- Each batch can be run again.
IF OBJECT_ID(N'[dbo].[CodingStandard]', N'U') IS NULL
CREATE TABLE [dbo].[CodingStandard] (
    [CodingStandardId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CodingStandardName] NVARCHAR(100) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[System]', N'U') IS NULL
CREATE TABLE [dbo].[System] (
    [SystemId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SystemName] NVARCHAR(100) NOT NULL,
    [CodingStandardId] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_System_CodingStandardId] FOREIGN KEY ([CodingStandardId]) REFERENCES [dbo].[CodingStandard] ([CodingStandardId])
);
GO
IF OBJECT_ID(N'[dbo].[Language]', N'U') IS NULL
CREATE TABLE [dbo].[Language] (
    [LanguageId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LanguageCode] NVARCHAR(50) NOT NULL,
    [LanguageName] NVARCHAR(100) NOT NULL,
    [ParameterSeparator] NVARCHAR(10) NOT NULL,
    [ObjectToPropertySeparator] NVARCHAR(10) NOT NULL,
    [ParameterDefinitionTemplate] NVARCHAR(250) NOT NULL,
    [LogicalANDOperator] NVARCHAR(50) NOT NULL,
    [LogicalOROperator] NVARCHAR(50) NOT NULL,
    [EqualityOperator] NVARCHAR(50) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [UQ_Language_LanguageCode] UNIQUE ([LanguageCode])
);
GO
IF OBJECT_ID(N'[dbo].[NamingConvention]', N'U') IS NULL
CREATE TABLE [dbo].[NamingConvention] (
    [NamingConventionId] SMALLINT NOT NULL PRIMARY KEY,
    [NamingConventionName] NVARCHAR(100) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[LanguageConfiguration]', N'U') IS NULL
CREATE TABLE [dbo].[LanguageConfiguration] (
    [LanguageConfigurationId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CodingStandardId] INT NOT NULL,
    [LanguageId] INT NOT NULL,
    [ClassLevelFieldConventionId] SMALLINT NOT NULL,
    [ClassLevelFieldNamingTemplate] NVARCHAR(250) NOT NULL,
    [ClassLevelPropertyConventionId] SMALLINT NOT NULL,
    [ClassLevelPropertyNamingTemplate] NVARCHAR(250) NOT NULL,
    [MethodParameterConventionId] SMALLINT NOT NULL,
    [MethodParameterNamingTemplate] NVARCHAR(250) NOT NULL,
    [LocalVariableConventionId] SMALLINT NOT NULL,
    [LocalVariableNamingTemplate] NVARCHAR(250) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_LanguageConfiguration_CodingStandardId] FOREIGN KEY ([CodingStandardId]) REFERENCES [dbo].[CodingStandard] ([CodingStandardId]) ON DELETE CASCADE,
    CONSTRAINT [FK_LanguageConfiguration_LanguageId] FOREIGN KEY ([LanguageId]) REFERENCES [dbo].[Language] ([LanguageId]),
    CONSTRAINT [FK_LanguageConfiguration_ClassLevelFieldConventionId] FOREIGN KEY ([ClassLevelFieldConventionId]) REFERENCES [dbo].[NamingConvention] ([NamingConventionId]),
    CONSTRAINT [FK_LanguageConfiguration_ClassLevelPropertyConventionId] FOREIGN KEY ([ClassLevelPropertyConventionId]) REFERENCES [dbo].[NamingConvention] ([NamingConventionId]),
    CONSTRAINT [FK_LanguageConfiguration_MethodParameterConventionId] FOREIGN KEY ([MethodParameterConventionId]) REFERENCES [dbo].[NamingConvention] ([NamingConventionId]),
    CONSTRAINT [FK_LanguageConfiguration_LocalVariableConventionId] FOREIGN KEY ([LocalVariableConventionId]) REFERENCES [dbo].[NamingConvention] ([NamingConventionId]),
    CONSTRAINT [UQ_LanguageConfiguration_CodingStandardId_LanguageId] UNIQUE ([CodingStandardId], [LanguageId])
);
GO
IF OBJECT_ID(N'[dbo].[NamingTemplate]', N'U') IS NULL
CREATE TABLE [dbo].[NamingTemplate] (
    [NamingTemplateId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LanguageConfigurationId] INT NOT NULL,
    [NamingTemplateCode] NVARCHAR(200) NOT NULL,
    [NamingTemplateText] NVARCHAR(1000) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_NamingTemplate_LanguageConfigurationId] FOREIGN KEY ([LanguageConfigurationId]) REFERENCES [dbo].[LanguageConfiguration] ([LanguageConfigurationId]) ON DELETE CASCADE,
    CONSTRAINT [UQ_NamingTemplate_LanguageConfigurationId_NamingTemplateCode] UNIQUE ([LanguageConfigurationId], [NamingTemplateCode])
);
GO
IF OBJECT_ID(N'[dbo].[DataType]', N'U') IS NULL
CREATE TABLE [dbo].[DataType] (
    [DataTypeId] SMALLINT NOT NULL PRIMARY KEY,
    [DataTypeName] NVARCHAR(100) NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[DataTypeConversion]', N'U') IS NULL
CREATE TABLE [dbo].[DataTypeConversion] (
    [DataTypeConversionId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LanguageId] INT NOT NULL,
    [DataTypeId] SMALLINT NOT NULL,
    [DataTypeNamingTemplate] NVARCHAR(500) NULL,
    [DataSizeNamingTemplate] NVARCHAR(500) NULL,
    [MaxSize] INT NOT NULL,
    [ExcessiveDataSizeNamingTemplate] NVARCHAR(500) NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_DataTypeConversion_LanguageId] FOREIGN KEY ([LanguageId]) REFERENCES [dbo].[Language] ([LanguageId]) ON DELETE CASCADE,
    CONSTRAINT [FK_DataTypeConversion_DataTypeId] FOREIGN KEY ([DataTypeId]) REFERENCES [dbo].[DataType] ([DataTypeId]),
    CONSTRAINT [UQ_DataTypeConversion_LanguageId_DataTypeId] UNIQUE ([LanguageId], [DataTypeId])
);
GO
IF OBJECT_ID(N'[dbo].[PotentialRisk]', N'U') IS NULL
CREATE TABLE [dbo].[PotentialRisk] (
    [PotentialRiskId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PotentialRiskCode] NVARCHAR(100) NOT NULL,
    [RiskTitle] NVARCHAR(250) NOT NULL,
    [RiskDescription] NVARCHAR(MAX) NOT NULL,
    [IsVisible] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[PotentialMitigation]', N'U') IS NULL
CREATE TABLE [dbo].[PotentialMitigation] (
    [PotentialMitigationId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PotentialMitigationCode] NVARCHAR(100) NOT NULL,
    [PotentialRiskId] INT NOT NULL,
    [MitigationTitle] NVARCHAR(250) NOT NULL,
    [MitigationApplicability] NVARCHAR(500) NOT NULL,
    [MitigationDescription] NVARCHAR(MAX) NOT NULL,
    [IsVisible] BIT NOT NULL,
    [Sequence] INT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_PotentialMitigation_PotentialRiskId] FOREIGN KEY ([PotentialRiskId]) REFERENCES [dbo].[PotentialRisk] ([PotentialRiskId]) ON DELETE CASCADE
);
GO
IF OBJECT_ID(N'[dbo].[DesignVersionStatus]', N'U') IS NULL
CREATE TABLE [dbo].[DesignVersionStatus] (
    [DesignVersionStatusId] SMALLINT NOT NULL PRIMARY KEY,
    [DesignVersionStatusCode] NVARCHAR(100) NOT NULL,
    [DesignVersionStatusName] NVARCHAR(200) NOT NULL,
    [CanGenerateCode] BIT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL
);
GO
IF OBJECT_ID(N'[dbo].[DesignVersionStatusProgress]', N'U') IS NULL
CREATE TABLE [dbo].[DesignVersionStatusProgress] (
    [DesignVersionStatusProgressId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CurrentDesignVersionStatusId] SMALLINT NOT NULL,
    [NextDesignVersionStatusId] SMALLINT NOT NULL,
    [CreatedAt] DATETIME NOT NULL,
    [CreatedBy] NVARCHAR(100) NOT NULL,
    [UpdatedAt] DATETIME NOT NULL,
    [UpdatedBy] NVARCHAR(100) NOT NULL,
    CONSTRAINT [FK_DesignVersionStatusProgress_CurrentDesignVersionStatusId] FOREIGN KEY ([CurrentDesignVersionStatusId]) REFERENCES [dbo].[DesignVersionStatus] ([DesignVersionStatusId]) ON DELETE CASCADE,
    CONSTRAINT [FK_DesignVersionStatusProgress_NextDesignVersionStatusId] FOREIGN KEY ([NextDesignVersionStatusId]) REFERENCES [dbo].[DesignVersionStatus] ([DesignVersionStatusId])
);
GO
-- Rows the code relies on: the NamingConvention and DataTypes enums, the built-in languages (BuiltInLanguageCodes)
-- with their data type conversions, a default coding standard configured for both, and the design version statuses
-- (1 is the status new and cloned versions get).
DECLARE @Now DATETIME = GETDATE(), @By NVARCHAR(100) = N'CalneDor', @CSharp INT, @TSql INT, @Standard INT, @Configuration INT;
IF NOT EXISTS (SELECT 1 FROM [dbo].[NamingConvention])
    INSERT INTO [dbo].[NamingConvention] ([NamingConventionId], [NamingConventionName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (1, N'LowerCamelCase', @Now, @By, @Now, @By), (2, N'UpperCamelCase', @Now, @By, @Now, @By);
IF NOT EXISTS (SELECT 1 FROM [dbo].[DataType])
    INSERT INTO [dbo].[DataType] ([DataTypeId], [DataTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (1, N'Bool', @Now, @By, @Now, @By), (2, N'Byte', @Now, @By, @Now, @By), (3, N'Short', @Now, @By, @Now, @By),
        (4, N'Int', @Now, @By, @Now, @By), (5, N'Long', @Now, @By, @Now, @By), (10, N'Decimal', @Now, @By, @Now, @By),
        (11, N'Single', @Now, @By, @Now, @By), (12, N'Double', @Now, @By, @Now, @By), (20, N'Money', @Now, @By, @Now, @By),
        (21, N'SmallMoney', @Now, @By, @Now, @By), (50, N'DateTimeLegacy', @Now, @By, @Now, @By), (60, N'DateTimeSmall', @Now, @By, @Now, @By),
        (61, N'DateTime', @Now, @By, @Now, @By), (62, N'Date', @Now, @By, @Now, @By), (63, N'Time', @Now, @By, @Now, @By),
        (100, N'String', @Now, @By, @Now, @By), (101, N'FixedLengthString', @Now, @By, @Now, @By), (110, N'UnicodeString', @Now, @By, @Now, @By),
        (111, N'FixedLengthUnicodeString', @Now, @By, @Now, @By), (200, N'Binary', @Now, @By, @Now, @By), (201, N'FixedLengthBinary', @Now, @By, @Now, @By),
        (501, N'Guid', @Now, @By, @Now, @By), (601, N'Timestamp', @Now, @By, @Now, @By), (701, N'RowVersion', @Now, @By, @Now, @By),
        (10001, N'Xml', @Now, @By, @Now, @By), (10002, N'Json', @Now, @By, @Now, @By);
IF NOT EXISTS (SELECT 1 FROM [dbo].[Language] WHERE [LanguageCode] = N'CSHARP')
    INSERT INTO [dbo].[Language] ([LanguageCode], [LanguageName], [ParameterSeparator], [ObjectToPropertySeparator], [ParameterDefinitionTemplate],
        [LogicalANDOperator], [LogicalOROperator], [EqualityOperator], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (N'CSHARP', N'C#', N', ', N'.', N'{{typeName}} {{parameterName}}', N'&&', N'||', N'==', @Now, @By, @Now, @By);
IF NOT EXISTS (SELECT 1 FROM [dbo].[Language] WHERE [LanguageCode] = N'MSSQL')
    INSERT INTO [dbo].[Language] ([LanguageCode], [LanguageName], [ParameterSeparator], [ObjectToPropertySeparator], [ParameterDefinitionTemplate],
        [LogicalANDOperator], [LogicalOROperator], [EqualityOperator], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (N'MSSQL', N'T-SQL (Microsoft SQL Server)', N', ', N'.', N'{{parameterName}} {{typeName}}', N'AND', N'OR', N'=', @Now, @By, @Now, @By);
SET @CSharp = (SELECT [LanguageId] FROM [dbo].[Language] WHERE [LanguageCode] = N'CSHARP');
SET @TSql = (SELECT [LanguageId] FROM [dbo].[Language] WHERE [LanguageCode] = N'MSSQL');
-- Conversions: the type name template gets {{dataTypeName}} and {{dataSizeString}}; the size template gets {{dataSizeString}}
-- (the field's length, or the excessive-size template's result when the length is over MaxSize).
IF NOT EXISTS (SELECT 1 FROM [dbo].[DataTypeConversion] WHERE [LanguageId] = @CSharp)
    INSERT INTO [dbo].[DataTypeConversion] ([LanguageId], [DataTypeId], [DataTypeNamingTemplate], [DataSizeNamingTemplate], [MaxSize],
        [ExcessiveDataSizeNamingTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (@CSharp, 1, N'bool', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 2, N'byte', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 3, N'short', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 4, N'int', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 5, N'long', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 10, N'decimal', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 11, N'float', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 12, N'double', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 20, N'decimal', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 21, N'decimal', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 50, N'DateTime', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 60, N'DateTime', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 61, N'DateTime', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 62, N'DateTime', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 63, N'TimeSpan', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 100, N'string', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 101, N'string', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 110, N'string', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 111, N'string', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 200, N'byte[]', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 201, N'byte[]', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 501, N'Guid', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 601, N'byte[]', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 701, N'byte[]', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@CSharp, 10001, N'string', N'', 2147483647, N'', @Now, @By, @Now, @By), (@CSharp, 10002, N'string', N'', 2147483647, N'', @Now, @By, @Now, @By);
IF NOT EXISTS (SELECT 1 FROM [dbo].[DataTypeConversion] WHERE [LanguageId] = @TSql)
    INSERT INTO [dbo].[DataTypeConversion] ([LanguageId], [DataTypeId], [DataTypeNamingTemplate], [DataSizeNamingTemplate], [MaxSize],
        [ExcessiveDataSizeNamingTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (@TSql, 1, N'BIT', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 2, N'TINYINT', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 3, N'SMALLINT', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 4, N'INT', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 5, N'BIGINT', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 10, N'DECIMAL(18, 2)', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 11, N'REAL', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 12, N'FLOAT', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 20, N'MONEY', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 21, N'SMALLMONEY', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 50, N'DATETIME', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 60, N'SMALLDATETIME', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 61, N'DATETIME2', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 62, N'DATE', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 63, N'TIME', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 100, N'VARCHAR{{dataSizeString}}', N'({{dataSizeString}})', 8000, N'MAX', @Now, @By, @Now, @By),
        (@TSql, 101, N'CHAR{{dataSizeString}}', N'({{dataSizeString}})', 8000, N'8000', @Now, @By, @Now, @By),
        (@TSql, 110, N'NVARCHAR{{dataSizeString}}', N'({{dataSizeString}})', 4000, N'MAX', @Now, @By, @Now, @By),
        (@TSql, 111, N'NCHAR{{dataSizeString}}', N'({{dataSizeString}})', 4000, N'4000', @Now, @By, @Now, @By),
        (@TSql, 200, N'VARBINARY{{dataSizeString}}', N'({{dataSizeString}})', 8000, N'MAX', @Now, @By, @Now, @By),
        (@TSql, 201, N'BINARY{{dataSizeString}}', N'({{dataSizeString}})', 8000, N'8000', @Now, @By, @Now, @By),
        (@TSql, 501, N'UNIQUEIDENTIFIER', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 601, N'TIMESTAMP', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 701, N'ROWVERSION', N'', 2147483647, N'', @Now, @By, @Now, @By), (@TSql, 10001, N'XML', N'', 2147483647, N'', @Now, @By, @Now, @By),
        (@TSql, 10002, N'NVARCHAR(MAX)', N'', 2147483647, N'', @Now, @By, @Now, @By);
IF NOT EXISTS (SELECT 1 FROM [dbo].[CodingStandard])
BEGIN
    INSERT INTO [dbo].[CodingStandard] ([CodingStandardName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (N'Default', @Now, @By, @Now, @By);
    SET @Standard = SCOPE_IDENTITY();
    INSERT INTO [dbo].[LanguageConfiguration] ([CodingStandardId], [LanguageId], [ClassLevelFieldConventionId], [ClassLevelFieldNamingTemplate],
        [ClassLevelPropertyConventionId], [ClassLevelPropertyNamingTemplate], [MethodParameterConventionId], [MethodParameterNamingTemplate],
        [LocalVariableConventionId], [LocalVariableNamingTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (@Standard, @CSharp, 1, N'_{{name}}', 2, N'{{name}}', 1, N'{{name}}', 1, N'{{name}}', @Now, @By, @Now, @By);
    SET @Configuration = SCOPE_IDENTITY();
    -- CommonNamingTemplateCodes: tokens artefactName, dataStructureName, dataStructureOrArtefactName.
    INSERT INTO [dbo].[NamingTemplate] ([LanguageConfigurationId], [NamingTemplateCode], [NamingTemplateText], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (@Configuration, N'CNTC_DTO_TYPE', N'{{dataStructureOrArtefactName}}DTO', @Now, @By, @Now, @By),
        (@Configuration, N'CNTC_REPOSITORYINTERFACE_TYPE', N'I{{dataStructureOrArtefactName}}Repository', @Now, @By, @Now, @By),
        (@Configuration, N'CNTC_EFCORE_MODEL_TYPE', N'{{dataStructureOrArtefactName}}', @Now, @By, @Now, @By),
        (@Configuration, N'CNTC_EFCORE_DBSET_PROPERTY_NAME', N'{{dataStructureOrArtefactName}}s', @Now, @By, @Now, @By);
    INSERT INTO [dbo].[LanguageConfiguration] ([CodingStandardId], [LanguageId], [ClassLevelFieldConventionId], [ClassLevelFieldNamingTemplate],
        [ClassLevelPropertyConventionId], [ClassLevelPropertyNamingTemplate], [MethodParameterConventionId], [MethodParameterNamingTemplate],
        [LocalVariableConventionId], [LocalVariableNamingTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (@Standard, @TSql, 2, N'{{name}}', 2, N'{{name}}', 2, N'@{{name}}', 2, N'@{{name}}', @Now, @By, @Now, @By);
    SET @Configuration = SCOPE_IDENTITY();
    -- TSQLNamingTemplateCodes
    INSERT INTO [dbo].[NamingTemplate] ([LanguageConfigurationId], [NamingTemplateCode], [NamingTemplateText], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (@Configuration, N'MSSQLNT:SP_FETCH_LIST', N'sp{{dataStructureName}}List_Fetch', @Now, @By, @Now, @By),
        (@Configuration, N'MSSQLNT:SP_FETCH', N'sp{{dataStructureName}}_Fetch', @Now, @By, @Now, @By),
        (@Configuration, N'MSSQLNT:SP_INSERT', N'sp{{dataStructureName}}_Insert', @Now, @By, @Now, @By),
        (@Configuration, N'MSSQLNT:SP_UPDATE', N'sp{{dataStructureName}}_Update', @Now, @By, @Now, @By),
        (@Configuration, N'MSSQLNT:SP_DELETE', N'sp{{dataStructureName}}_Delete', @Now, @By, @Now, @By);
END
IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignVersionStatus])
    INSERT INTO [dbo].[DesignVersionStatus] ([DesignVersionStatusId], [DesignVersionStatusCode], [DesignVersionStatusName], [CanGenerateCode],
        [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (1, N'BI_DRAFT', N'Draft', 1, @Now, @By, @Now, @By), (2, N'BI_REVIEW', N'In review', 1, @Now, @By, @Now, @By),
        (3, N'BI_APPROVED', N'Approved', 1, @Now, @By, @Now, @By), (4, N'BI_RETIRED', N'Retired', 0, @Now, @By, @Now, @By);
IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignVersionStatusProgress])
    INSERT INTO [dbo].[DesignVersionStatusProgress] ([CurrentDesignVersionStatusId], [NextDesignVersionStatusId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
    VALUES (1, 2, @Now, @By, @Now, @By), (1, 4, @Now, @By, @Now, @By), (2, 1, @Now, @By, @Now, @By), (2, 3, @Now, @By, @Now, @By),
        (3, 4, @Now, @By, @Now, @By);
GO
CREATE OR ALTER PROCEDURE [dbo].[spSystemList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [SystemId], [SystemName], [CodingStandardId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[System]
        ORDER BY [SystemName];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSystem_Fetch]
    @SystemId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [SystemId], [SystemName], [CodingStandardId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[System]
        WHERE [SystemId] = @SystemId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSystem_Insert]
    @SystemId INT OUTPUT,
    @SystemName NVARCHAR(100),
    @CodingStandardId INT,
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
        INSERT INTO [dbo].[System] ([SystemName], [CodingStandardId], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@SystemName, @CodingStandardId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @SystemId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSystem_Update]
    @SystemId INT OUTPUT,
    @SystemName NVARCHAR(100),
    @CodingStandardId INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[System] WHERE [SystemId] = @SystemId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[System]
        SET [SystemName] = @SystemName, [CodingStandardId] = @CodingStandardId, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [SystemId] = @SystemId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spSystem_Delete]
    @SystemId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[System] WHERE [SystemId] = @SystemId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodingStandardList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [CodingStandardId], [CodingStandardName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[CodingStandard]
        ORDER BY [CodingStandardName];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodingStandard_Fetch]
    @CodingStandardId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [CodingStandardId], [CodingStandardName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[CodingStandard]
        WHERE [CodingStandardId] = @CodingStandardId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodingStandard_Insert]
    @CodingStandardId INT OUTPUT,
    @CodingStandardName NVARCHAR(100),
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
        INSERT INTO [dbo].[CodingStandard] ([CodingStandardName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@CodingStandardName, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @CodingStandardId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodingStandard_Update]
    @CodingStandardId INT OUTPUT,
    @CodingStandardName NVARCHAR(100),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[CodingStandard] WHERE [CodingStandardId] = @CodingStandardId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[CodingStandard]
        SET [CodingStandardName] = @CodingStandardName, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [CodingStandardId] = @CodingStandardId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spCodingStandard_Delete]
    @CodingStandardId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[CodingStandard] WHERE [CodingStandardId] = @CodingStandardId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguageList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [LanguageId], [LanguageCode], [LanguageName], [ParameterSeparator], [ObjectToPropertySeparator],
            [ParameterDefinitionTemplate], [LogicalANDOperator], [LogicalOROperator], [EqualityOperator], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[Language]
        ORDER BY [LanguageName];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguage_Fetch]
    @LanguageId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [LanguageId], [LanguageCode], [LanguageName], [ParameterSeparator], [ObjectToPropertySeparator],
            [ParameterDefinitionTemplate], [LogicalANDOperator], [LogicalOROperator], [EqualityOperator], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[Language]
        WHERE [LanguageId] = @LanguageId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguage_Insert]
    @LanguageId INT OUTPUT,
    @LanguageCode NVARCHAR(50),
    @LanguageName NVARCHAR(100),
    @ParameterSeparator NVARCHAR(10),
    @ObjectToPropertySeparator NVARCHAR(10),
    @ParameterDefinitionTemplate NVARCHAR(250),
    @LogicalANDOperator NVARCHAR(50),
    @LogicalOROperator NVARCHAR(50),
    @EqualityOperator NVARCHAR(50),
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
        INSERT INTO [dbo].[Language] ([LanguageCode], [LanguageName], [ParameterSeparator], [ObjectToPropertySeparator],
            [ParameterDefinitionTemplate], [LogicalANDOperator], [LogicalOROperator], [EqualityOperator], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy])
        VALUES (@LanguageCode, @LanguageName, @ParameterSeparator, @ObjectToPropertySeparator, @ParameterDefinitionTemplate,
            @LogicalANDOperator, @LogicalOROperator, @EqualityOperator, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @LanguageId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguage_Update]
    @LanguageId INT OUTPUT,
    @LanguageCode NVARCHAR(50),
    @LanguageName NVARCHAR(100),
    @ParameterSeparator NVARCHAR(10),
    @ObjectToPropertySeparator NVARCHAR(10),
    @ParameterDefinitionTemplate NVARCHAR(250),
    @LogicalANDOperator NVARCHAR(50),
    @LogicalOROperator NVARCHAR(50),
    @EqualityOperator NVARCHAR(50),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[Language] WHERE [LanguageId] = @LanguageId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[Language]
        SET [LanguageCode] = @LanguageCode, [LanguageName] = @LanguageName, [ParameterSeparator] = @ParameterSeparator,
            [ObjectToPropertySeparator] = @ObjectToPropertySeparator, [ParameterDefinitionTemplate] = @ParameterDefinitionTemplate,
            [LogicalANDOperator] = @LogicalANDOperator, [LogicalOROperator] = @LogicalOROperator, [EqualityOperator] = @EqualityOperator,
            [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [LanguageId] = @LanguageId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguage_Delete]
    @LanguageId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[Language] WHERE [LanguageId] = @LanguageId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingConventionList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [NamingConventionId], [NamingConventionName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[NamingConvention]
        ORDER BY [NamingConventionId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingConvention_Fetch]
    @NamingConventionId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [NamingConventionId], [NamingConventionName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[NamingConvention]
        WHERE [NamingConventionId] = @NamingConventionId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingConvention_Insert]
    @NamingConventionId SMALLINT OUTPUT,
    @NamingConventionName NVARCHAR(100),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF @NamingConventionId = 0 SET @NamingConventionId = (SELECT ISNULL(MAX([NamingConventionId]), 0) + 1 FROM [dbo].[NamingConvention]);
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[NamingConvention] ([NamingConventionId], [NamingConventionName], [CreatedAt], [CreatedBy], [UpdatedAt],
            [UpdatedBy])
        VALUES (@NamingConventionId, @NamingConventionName, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingConvention_Update]
    @NamingConventionId SMALLINT OUTPUT,
    @NamingConventionName NVARCHAR(100),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[NamingConvention] WHERE [NamingConventionId] = @NamingConventionId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[NamingConvention]
        SET [NamingConventionName] = @NamingConventionName, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [NamingConventionId] = @NamingConventionId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingConvention_Delete]
    @NamingConventionId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[NamingConvention] WHERE [NamingConventionId] = @NamingConventionId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguageConfigurationList_Fetch]
    @CodingStandardId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT lc.[LanguageConfigurationId], lc.[CodingStandardId], lc.[LanguageId], lc.[ClassLevelFieldConventionId],
            lc.[ClassLevelFieldNamingTemplate], lc.[ClassLevelPropertyConventionId], lc.[ClassLevelPropertyNamingTemplate],
            lc.[MethodParameterConventionId], lc.[MethodParameterNamingTemplate], lc.[LocalVariableConventionId],
            lc.[LocalVariableNamingTemplate], lc.[CreatedAt], lc.[CreatedBy], lc.[UpdatedAt], lc.[UpdatedBy],
            l.[LanguageCode], l.[LanguageName]
        FROM [dbo].[LanguageConfiguration] lc
        INNER JOIN [dbo].[Language] l ON l.[LanguageId] = lc.[LanguageId]
        WHERE lc.[CodingStandardId] = @CodingStandardId
        ORDER BY l.[LanguageName];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguageConfiguration_Insert]
    @LanguageConfigurationId INT OUTPUT,
    @CodingStandardId INT,
    @LanguageId INT,
    @ClassLevelFieldConventionId SMALLINT,
    @ClassLevelFieldNamingTemplate NVARCHAR(250),
    @ClassLevelPropertyConventionId SMALLINT,
    @ClassLevelPropertyNamingTemplate NVARCHAR(250),
    @MethodParameterConventionId SMALLINT,
    @MethodParameterNamingTemplate NVARCHAR(250),
    @LocalVariableConventionId SMALLINT,
    @LocalVariableNamingTemplate NVARCHAR(250),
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
        INSERT INTO [dbo].[LanguageConfiguration] ([CodingStandardId], [LanguageId], [ClassLevelFieldConventionId],
            [ClassLevelFieldNamingTemplate], [ClassLevelPropertyConventionId], [ClassLevelPropertyNamingTemplate],
            [MethodParameterConventionId], [MethodParameterNamingTemplate], [LocalVariableConventionId], [LocalVariableNamingTemplate],
            [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@CodingStandardId, @LanguageId, @ClassLevelFieldConventionId, @ClassLevelFieldNamingTemplate,
            @ClassLevelPropertyConventionId, @ClassLevelPropertyNamingTemplate, @MethodParameterConventionId,
            @MethodParameterNamingTemplate, @LocalVariableConventionId, @LocalVariableNamingTemplate, @CreatedAt, @CreatedBy, @UpdatedAt,
            @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @LanguageConfigurationId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguageConfiguration_Update]
    @LanguageConfigurationId INT OUTPUT,
    @CodingStandardId INT,
    @LanguageId INT,
    @ClassLevelFieldConventionId SMALLINT,
    @ClassLevelFieldNamingTemplate NVARCHAR(250),
    @ClassLevelPropertyConventionId SMALLINT,
    @ClassLevelPropertyNamingTemplate NVARCHAR(250),
    @MethodParameterConventionId SMALLINT,
    @MethodParameterNamingTemplate NVARCHAR(250),
    @LocalVariableConventionId SMALLINT,
    @LocalVariableNamingTemplate NVARCHAR(250),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[LanguageConfiguration] WHERE [LanguageConfigurationId] = @LanguageConfigurationId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[LanguageConfiguration]
        SET [CodingStandardId] = @CodingStandardId, [LanguageId] = @LanguageId,
            [ClassLevelFieldConventionId] = @ClassLevelFieldConventionId,
            [ClassLevelFieldNamingTemplate] = @ClassLevelFieldNamingTemplate,
            [ClassLevelPropertyConventionId] = @ClassLevelPropertyConventionId,
            [ClassLevelPropertyNamingTemplate] = @ClassLevelPropertyNamingTemplate,
            [MethodParameterConventionId] = @MethodParameterConventionId,
            [MethodParameterNamingTemplate] = @MethodParameterNamingTemplate, [LocalVariableConventionId] = @LocalVariableConventionId,
            [LocalVariableNamingTemplate] = @LocalVariableNamingTemplate, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [LanguageConfigurationId] = @LanguageConfigurationId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguageConfiguration_Delete]
    @LanguageConfigurationId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[LanguageConfiguration] WHERE [LanguageConfigurationId] = @LanguageConfigurationId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spLanguageDefinitionList_Fetch]
    @CodingStandardId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT lc.[LanguageConfigurationId], lc.[ClassLevelFieldConventionId], lc.[ClassLevelFieldNamingTemplate], lc.[ClassLevelPropertyConventionId],
            lc.[ClassLevelPropertyNamingTemplate], lc.[MethodParameterConventionId], lc.[MethodParameterNamingTemplate], lc.[LocalVariableConventionId],
            lc.[LocalVariableNamingTemplate], l.[ParameterSeparator], l.[ObjectToPropertySeparator], l.[ParameterDefinitionTemplate],
            l.[LogicalANDOperator], l.[LogicalOROperator], l.[EqualityOperator], l.[LanguageId], l.[LanguageCode]
        FROM [dbo].[LanguageConfiguration] lc
        INNER JOIN [dbo].[Language] l ON l.[LanguageId] = lc.[LanguageId]
        WHERE lc.[CodingStandardId] = @CodingStandardId
        ORDER BY l.[LanguageCode];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingTemplateList_Fetch]
    @LanguageConfigurationId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [NamingTemplateId], [LanguageConfigurationId], [NamingTemplateCode], [NamingTemplateText], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[NamingTemplate]
        WHERE [LanguageConfigurationId] = @LanguageConfigurationId
        ORDER BY [NamingTemplateCode];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingTemplate_Insert]
    @NamingTemplateId INT OUTPUT,
    @LanguageConfigurationId INT,
    @NamingTemplateCode NVARCHAR(200),
    @NamingTemplateText NVARCHAR(1000),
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
        INSERT INTO [dbo].[NamingTemplate] ([LanguageConfigurationId], [NamingTemplateCode], [NamingTemplateText], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@LanguageConfigurationId, @NamingTemplateCode, @NamingTemplateText, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @NamingTemplateId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingTemplate_Update]
    @NamingTemplateId INT OUTPUT,
    @LanguageConfigurationId INT,
    @NamingTemplateCode NVARCHAR(200),
    @NamingTemplateText NVARCHAR(1000),
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[NamingTemplate] WHERE [NamingTemplateId] = @NamingTemplateId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[NamingTemplate]
        SET [LanguageConfigurationId] = @LanguageConfigurationId, [NamingTemplateCode] = @NamingTemplateCode,
            [NamingTemplateText] = @NamingTemplateText, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [NamingTemplateId] = @NamingTemplateId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spNamingTemplate_Delete]
    @NamingTemplateId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[NamingTemplate] WHERE [NamingTemplateId] = @NamingTemplateId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataTypeList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DataTypeId], [DataTypeName], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DataType]
        ORDER BY [DataTypeId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataTypeConversionList_Fetch]
    @LanguageId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DataTypeConversionId], [LanguageId], [DataTypeId], [DataTypeNamingTemplate], [DataSizeNamingTemplate], [MaxSize],
            [ExcessiveDataSizeNamingTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DataTypeConversion]
        WHERE [LanguageId] = @LanguageId
        ORDER BY [DataTypeId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataTypeConversion_Insert]
    @DataTypeConversionId INT OUTPUT,
    @LanguageId INT,
    @DataTypeId SMALLINT,
    @DataTypeNamingTemplate NVARCHAR(500) = NULL,
    @DataSizeNamingTemplate NVARCHAR(500) = NULL,
    @MaxSize INT,
    @ExcessiveDataSizeNamingTemplate NVARCHAR(500) = NULL,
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
        INSERT INTO [dbo].[DataTypeConversion] ([LanguageId], [DataTypeId], [DataTypeNamingTemplate], [DataSizeNamingTemplate], [MaxSize],
            [ExcessiveDataSizeNamingTemplate], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@LanguageId, @DataTypeId, @DataTypeNamingTemplate, @DataSizeNamingTemplate, @MaxSize, @ExcessiveDataSizeNamingTemplate,
            @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DataTypeConversionId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataTypeConversion_Update]
    @DataTypeConversionId INT OUTPUT,
    @LanguageId INT,
    @DataTypeId SMALLINT,
    @DataTypeNamingTemplate NVARCHAR(500) = NULL,
    @DataSizeNamingTemplate NVARCHAR(500) = NULL,
    @MaxSize INT,
    @ExcessiveDataSizeNamingTemplate NVARCHAR(500) = NULL,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DataTypeConversion] WHERE [DataTypeConversionId] = @DataTypeConversionId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[DataTypeConversion]
        SET [LanguageId] = @LanguageId, [DataTypeId] = @DataTypeId, [DataTypeNamingTemplate] = @DataTypeNamingTemplate,
            [DataSizeNamingTemplate] = @DataSizeNamingTemplate, [MaxSize] = @MaxSize,
            [ExcessiveDataSizeNamingTemplate] = @ExcessiveDataSizeNamingTemplate, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [DataTypeConversionId] = @DataTypeConversionId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDataTypeConversion_Delete]
    @DataTypeConversionId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[DataTypeConversion] WHERE [DataTypeConversionId] = @DataTypeConversionId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialRiskList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [PotentialRiskId], [PotentialRiskCode], [RiskTitle], [RiskDescription], [IsVisible], [Sequence], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[PotentialRisk]
        ORDER BY [Sequence], [PotentialRiskId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialRisk_Fetch]
    @PotentialRiskId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [PotentialRiskId], [PotentialRiskCode], [RiskTitle], [RiskDescription], [IsVisible], [Sequence], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[PotentialRisk]
        WHERE [PotentialRiskId] = @PotentialRiskId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialRisk_Insert]
    @PotentialRiskId INT OUTPUT,
    @PotentialRiskCode NVARCHAR(100),
    @RiskTitle NVARCHAR(250),
    @RiskDescription NVARCHAR(MAX),
    @IsVisible BIT,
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
        INSERT INTO [dbo].[PotentialRisk] ([PotentialRiskCode], [RiskTitle], [RiskDescription], [IsVisible], [Sequence], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@PotentialRiskCode, @RiskTitle, @RiskDescription, @IsVisible, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @PotentialRiskId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialRisk_Update]
    @PotentialRiskId INT OUTPUT,
    @PotentialRiskCode NVARCHAR(100),
    @RiskTitle NVARCHAR(250),
    @RiskDescription NVARCHAR(MAX),
    @IsVisible BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[PotentialRisk] WHERE [PotentialRiskId] = @PotentialRiskId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[PotentialRisk]
        SET [PotentialRiskCode] = @PotentialRiskCode, [RiskTitle] = @RiskTitle, [RiskDescription] = @RiskDescription,
            [IsVisible] = @IsVisible, [Sequence] = @Sequence, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [PotentialRiskId] = @PotentialRiskId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialRisk_Delete]
    @PotentialRiskId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[PotentialRisk] WHERE [PotentialRiskId] = @PotentialRiskId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialMitigationList_Fetch]
    @PotentialRiskId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [PotentialMitigationId], [PotentialMitigationCode], [PotentialRiskId], [MitigationTitle], [MitigationApplicability],
            [MitigationDescription], [IsVisible], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy]
        FROM [dbo].[PotentialMitigation]
        WHERE [PotentialRiskId] = @PotentialRiskId
        ORDER BY [Sequence], [PotentialMitigationId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialMitigation_Insert]
    @PotentialMitigationId INT OUTPUT,
    @PotentialMitigationCode NVARCHAR(100),
    @PotentialRiskId INT,
    @MitigationTitle NVARCHAR(250),
    @MitigationApplicability NVARCHAR(500),
    @MitigationDescription NVARCHAR(MAX),
    @IsVisible BIT,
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
        INSERT INTO [dbo].[PotentialMitigation] ([PotentialMitigationCode], [PotentialRiskId], [MitigationTitle],
            [MitigationApplicability], [MitigationDescription], [IsVisible], [Sequence], [CreatedAt], [CreatedBy], [UpdatedAt],
            [UpdatedBy])
        VALUES (@PotentialMitigationCode, @PotentialRiskId, @MitigationTitle, @MitigationApplicability, @MitigationDescription,
            @IsVisible, @Sequence, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @PotentialMitigationId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialMitigation_Update]
    @PotentialMitigationId INT OUTPUT,
    @PotentialMitigationCode NVARCHAR(100),
    @PotentialRiskId INT,
    @MitigationTitle NVARCHAR(250),
    @MitigationApplicability NVARCHAR(500),
    @MitigationDescription NVARCHAR(MAX),
    @IsVisible BIT,
    @Sequence INT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[PotentialMitigation] WHERE [PotentialMitigationId] = @PotentialMitigationId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[PotentialMitigation]
        SET [PotentialMitigationCode] = @PotentialMitigationCode, [PotentialRiskId] = @PotentialRiskId,
            [MitigationTitle] = @MitigationTitle, [MitigationApplicability] = @MitigationApplicability,
            [MitigationDescription] = @MitigationDescription, [IsVisible] = @IsVisible, [Sequence] = @Sequence, [UpdatedAt] = @Now,
            [UpdatedBy] = @UpdatedBy
        WHERE [PotentialMitigationId] = @PotentialMitigationId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spPotentialMitigation_Delete]
    @PotentialMitigationId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[PotentialMitigation] WHERE [PotentialMitigationId] = @PotentialMitigationId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatusList_Fetch]
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DesignVersionStatusId], [DesignVersionStatusCode], [DesignVersionStatusName], [CanGenerateCode], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DesignVersionStatus]
        ORDER BY [DesignVersionStatusId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatus_Fetch]
    @DesignVersionStatusId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT [DesignVersionStatusId], [DesignVersionStatusCode], [DesignVersionStatusName], [CanGenerateCode], [CreatedAt], [CreatedBy],
            [UpdatedAt], [UpdatedBy]
        FROM [dbo].[DesignVersionStatus]
        WHERE [DesignVersionStatusId] = @DesignVersionStatusId;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatus_Insert]
    @DesignVersionStatusId SMALLINT OUTPUT,
    @DesignVersionStatusCode NVARCHAR(100),
    @DesignVersionStatusName NVARCHAR(200),
    @CanGenerateCode BIT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF @DesignVersionStatusId = 0 SET @DesignVersionStatusId = (SELECT ISNULL(MAX([DesignVersionStatusId]), 0) + 1 FROM [dbo].[DesignVersionStatus]);
        SET @CreatedAt = GETDATE();
        SET @UpdatedAt = @CreatedAt;
        INSERT INTO [dbo].[DesignVersionStatus] ([DesignVersionStatusId], [DesignVersionStatusCode], [DesignVersionStatusName],
            [CanGenerateCode], [CreatedAt], [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@DesignVersionStatusId, @DesignVersionStatusCode, @DesignVersionStatusName, @CanGenerateCode, @CreatedAt, @CreatedBy,
            @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatus_Update]
    @DesignVersionStatusId SMALLINT OUTPUT,
    @DesignVersionStatusCode NVARCHAR(100),
    @DesignVersionStatusName NVARCHAR(200),
    @CanGenerateCode BIT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignVersionStatus] WHERE [DesignVersionStatusId] = @DesignVersionStatusId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[DesignVersionStatus]
        SET [DesignVersionStatusCode] = @DesignVersionStatusCode, [DesignVersionStatusName] = @DesignVersionStatusName,
            [CanGenerateCode] = @CanGenerateCode, [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [DesignVersionStatusId] = @DesignVersionStatusId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatus_Delete]
    @DesignVersionStatusId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[DesignVersionStatus] WHERE [DesignVersionStatusId] = @DesignVersionStatusId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatusProgressList_Fetch]
    @DesignVersionStatusId SMALLINT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        SELECT p.[DesignVersionStatusProgressId], p.[CurrentDesignVersionStatusId], p.[NextDesignVersionStatusId], p.[CreatedAt],
            p.[CreatedBy], p.[UpdatedAt], p.[UpdatedBy], s.[DesignVersionStatusName] AS NextDesignVersionStatusName
        FROM [dbo].[DesignVersionStatusProgress] p
        INNER JOIN [dbo].[DesignVersionStatus] s ON s.[DesignVersionStatusId] = p.[NextDesignVersionStatusId]
        WHERE p.[CurrentDesignVersionStatusId] = @DesignVersionStatusId
        ORDER BY p.[NextDesignVersionStatusId];
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatusProgress_Insert]
    @DesignVersionStatusProgressId INT OUTPUT,
    @CurrentDesignVersionStatusId SMALLINT,
    @NextDesignVersionStatusId SMALLINT,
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
        INSERT INTO [dbo].[DesignVersionStatusProgress] ([CurrentDesignVersionStatusId], [NextDesignVersionStatusId], [CreatedAt],
            [CreatedBy], [UpdatedAt], [UpdatedBy])
        VALUES (@CurrentDesignVersionStatusId, @NextDesignVersionStatusId, @CreatedAt, @CreatedBy, @UpdatedAt, @UpdatedBy);
        IF @@ROWCOUNT <> 1 RETURN 2;
        SET @DesignVersionStatusProgressId = SCOPE_IDENTITY();
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatusProgress_Update]
    @DesignVersionStatusProgressId INT OUTPUT,
    @CurrentDesignVersionStatusId SMALLINT,
    @NextDesignVersionStatusId SMALLINT,
    @CreatedAt DATETIME OUTPUT,
    @CreatedBy NVARCHAR(100),
    @UpdatedAt DATETIME OUTPUT,
    @UpdatedBy NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        IF NOT EXISTS (SELECT 1 FROM [dbo].[DesignVersionStatusProgress] WHERE [DesignVersionStatusProgressId] = @DesignVersionStatusProgressId) RETURN 2;
        DECLARE @Now DATETIME = GETDATE();
        UPDATE [dbo].[DesignVersionStatusProgress]
        SET [CurrentDesignVersionStatusId] = @CurrentDesignVersionStatusId, [NextDesignVersionStatusId] = @NextDesignVersionStatusId,
            [UpdatedAt] = @Now, [UpdatedBy] = @UpdatedBy
        WHERE [DesignVersionStatusProgressId] = @DesignVersionStatusProgressId AND [UpdatedAt] = @UpdatedAt;
        IF @@ROWCOUNT <> 1 RETURN 3;
        SET @UpdatedAt = @Now;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
CREATE OR ALTER PROCEDURE [dbo].[spDesignVersionStatusProgress_Delete]
    @DesignVersionStatusProgressId INT
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRY
        DELETE FROM [dbo].[DesignVersionStatusProgress] WHERE [DesignVersionStatusProgressId] = @DesignVersionStatusProgressId;
        IF @@ROWCOUNT <> 1 RETURN 2;
        RETURN 0;
    END TRY
    BEGIN CATCH
        RETURN 1;
    END CATCH
END
GO
GRANT EXECUTE ON [dbo].[spCodingStandardList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodingStandard_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodingStandard_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodingStandard_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spCodingStandard_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataTypeConversionList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataTypeConversion_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataTypeConversion_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataTypeConversion_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDataTypeList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatusList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatusProgressList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatusProgress_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatusProgress_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatusProgress_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatus_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatus_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatus_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spDesignVersionStatus_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguageConfigurationList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguageConfiguration_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguageConfiguration_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguageConfiguration_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguageDefinitionList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguageList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguage_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguage_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguage_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spLanguage_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingConventionList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingConvention_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingConvention_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingConvention_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingConvention_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingTemplateList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingTemplate_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingTemplate_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spNamingTemplate_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialMitigationList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialMitigation_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialMitigation_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialMitigation_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialRiskList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialRisk_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialRisk_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialRisk_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spPotentialRisk_Update] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSystemList_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSystem_Delete] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSystem_Fetch] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSystem_Insert] TO [UIRights];
GRANT EXECUTE ON [dbo].[spSystem_Update] TO [UIRights];
GO
