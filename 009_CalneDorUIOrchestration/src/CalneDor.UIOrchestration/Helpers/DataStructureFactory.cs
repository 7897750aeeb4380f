using CalneDor.Core.CodeGen;
using CalneDor.Core;

namespace CalneDor.UIOrchestration.Helpers
{
    public static class DataStructureFactory
    {
        public static DataStructure CreatePersonDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "Person",
                ContainsPII = true,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "PersonId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity
                    },
                    new Field()
                    {
                        FieldName = "FirstName",
                        DataType = DataTypes.NullableString,
                        DataLength = 60,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "LastName",
                        DataType = DataTypes.NullableString,
                        DataLength = 60,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength =100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength =100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                    new Field()
                    {
                        FieldName = "rowguid",
                        DataType = DataTypes.GUID,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Concurrency
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "PersonId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateDataStructureDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "DataStructure",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "DataStructureId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "DataStructureName",
                        DataType = DataTypes.NullableString,
                        DataLength = 128,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ContainsPII",
                        DataType = DataTypes.NullableBoolean,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "DataStructureId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateFieldDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "Field",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "FieldId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "FieldName",
                        DataType = DataTypes.NullableString,
                        DataLength = 128,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DataTypeId",
                        DataType = DataTypes.NullableShort,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DataLength",
                        DataType = DataTypes.NullableShort,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DefaultValue",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "SpecialBehaviours",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "IsRequired",
                        DataType = DataTypes.NullableBoolean,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "FieldId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateArtefactDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "Artefact",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "DesignVersionId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactName",
                        DataType = DataTypes.NullableString,
                        DataLength = 128,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTypeId",
                        DataType = DataTypes.NullableByte,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ParentArtefactId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = false
                    },
                    new Field()
                    {
                        FieldName = "TemplateId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DataStructureId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactSummary",
                        DataType = DataTypes.NullableString,
                        DataLength = 500,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactDetails",
                        DataType = DataTypes.NullableString,
                        IsUnlimitedLength = true,
                        DataLength = 500,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "GenerationBehaviourId",
                        DataType = DataTypes.NullableByte,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "LastGeneratedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = false
                    },
                    new Field()
                    {
                        FieldName = "Sequence",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateArtefactPropertyDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "ArtefactProperty",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactPropertyId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplatePropertyId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactPropertyValue",
                        DataType = DataTypes.NullableString,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactPropertyId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateArtefactTemplateDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplate",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCode",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateName",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateDescription",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 250,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "GenerationTemplatePath",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DocumentationTemplatePath",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PrimaryGenerationLanguageCode",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactNameTemplate",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "OutputNameTemplate",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "OutputEncodingId",
                        DataType = DataTypes.NullableByte,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateArtefactTemplatePropertyDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplateProperty",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplatePropertyId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "PropertyName",
                        DataType = DataTypes.NullableString,
                        DataLength = 100,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PropertyFriendlyName",
                        DataType = DataTypes.NullableString,
                        DataLength = 150,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PropertyDecription",
                        DataType = DataTypes.NullableString,
                        DataLength = 250,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DefaultValueTemplate",
                        DataType = DataTypes.NullableString,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ValidationRulesXML",
                        DataType = DataTypes.NullableXml,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "AllowedValuesXML",
                        DataType = DataTypes.NullableXml,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PropertyEditorTypeId",
                        DataType = DataTypes.NullableShort,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplatePropertyId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateArtefactTemplateHelperDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplateHelper",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplateHelperId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateHelperName",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 150,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateHelperFullTypeName",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplateHelperId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }

        public static DataStructure CreateArtefactTemplateCategoryDataStructure()
        {
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplateCategory",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCategoryId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.Identity,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCategoryCode",
                        DataType = DataTypes.NullableString,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCategoryName",
                        DataType = DataTypes.NullableString,
                        DataLength = 150,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CodeGenTemplateSourceId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = false
                    },
                    new Field()
                    {
                        FieldName = "ParentArtefactTemplateCategoryId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "Sequence",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAt
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedBy
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAt
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.NullableUnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedBy
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCategoryId",
                        DataType = DataTypes.NullableInt,
                        IsRequired = true
                    },
                }
            };
        }
    }
}
