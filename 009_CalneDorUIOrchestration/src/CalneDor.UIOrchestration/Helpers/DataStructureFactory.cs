/*
 * Builds in-memory descriptions of nine record layouts, each a DataStructure with a name, a
 * ContainsPII flag, an AllFields list and a PrimaryKeyFields list. Every method constructs a fresh
 * object graph on each call, so a caller can change the result without touching what any other
 * caller receives. Every layout starts with an auto-incrementing Int id and closes its AllFields
 * with the same four audit fields, except that Person adds rowguid after them. The primary key
 * list of each layout holds exactly one Field, a separate object repeating the id's name, type and
 * required flag.
 */
using CalneDor.Core.CodeGen;
using CalneDor.Core;

namespace CalneDor.UIOrchestration.Helpers
{
    /// <summary>
    /// Holds no state, so its methods need no setup, share nothing and can be called in any order
    /// or any number of times.
    /// </summary>
    public static class DataStructureFactory
    {
        /// <summary>
        /// Returns the Person layout with eight fields and ContainsPII set to true, the only layout
        /// in this class that sets the flag. FirstName and LastName are required Strings of length
        /// 60. After the audit block comes rowguid, a required Guid tagged RowVersion, which no
        /// other layout here has.
        /// </summary>
        public static DataStructure CreatePersonDataStructure()
        {
            // The AllFields = { ... } and PrimaryKeyFields = { ... } forms are collection
            // initializers without new, so C# calls Add on the collections the new DataStructure
            // already holds. If either property were null after construction, this would throw
            // NullReferenceException instead of creating a list.
            return new DataStructure()
            {
                DataStructureName = "Person",
                ContainsPII = true,
                AllFields =
                {
                    new Field()
                    {
                        // Add is called in the order written, so PersonId is added first. It is an
                        // Int marked AutoIncrement and sets no DataLength, like every Int, Short,
                        // Byte, Bool, DateTime and Guid field in this class, while every String,
                        // UnicodeString and Xml field sets one.
                        FieldName = "PersonId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement
                    },
                    new Field()
                    {
                        FieldName = "FirstName",
                        DataType = DataTypes.String,
                        DataLength = 60,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "LastName",
                        DataType = DataTypes.String,
                        DataLength = 60,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength =100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength =100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "rowguid",
                        DataType = DataTypes.Guid,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.RowVersion
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // The key entry is a new Field, not the PersonId object already added to
                        // AllFields, so the two are different references and a reference
                        // comparison will not link them; FieldName is what they share. It repeats
                        // DataType and IsRequired but leaves SpecialFieldBehaviours unset.
                        FieldName = "PersonId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns a layout describing DataStructure records themselves. It has seven fields, and
        /// its DataStructureName (String, 128) and ContainsPII (Bool) columns carry the same names
        /// as the two DataStructure properties this very initializer sets.
        /// </summary>
        public static DataStructure CreateDataStructureDataStructure()
        {
            // As in every method here, ContainsPII is set explicitly even when false. The four
            // audit fields that close AllFields are built anew rather than shared with other
            // layouts, so editing one layout's audit Field changes no other layout. CreatedAt and
            // UpdatedAt are DateTime, and CreatedBy and UpdatedBy are UnicodeString of 100, each
            // required and tagged with its own SpecialFieldBehaviours value.
            return new DataStructure()
            {
                DataStructureName = "DataStructure",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // DataStructureId is the auto-increment column. The trailing comma after
                        // SpecialFieldBehaviours is allowed in C# object initializers and has no
                        // effect.
                        FieldName = "DataStructureId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "DataStructureName",
                        DataType = DataTypes.String,
                        DataLength = 128,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ContainsPII",
                        DataType = DataTypes.Bool,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // This single key entry names DataStructureId. It is a separate string
                        // literal from the AllFields entry above, so both must be renamed
                        // together.
                        FieldName = "DataStructureId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns a layout describing Field records in eleven fields. Its columns echo the Field
        /// properties used throughout this class, though some names differ: DataTypeId stands
        /// against DataType, and SpecialBehaviours against SpecialFieldBehaviours. DataTypeId and
        /// DataLength are Short and SpecialBehaviours is Int.
        /// </summary>
        public static DataStructure CreateFieldDataStructure()
        {
            // Every field in this layout is required, unlike Artefact and
            // ArtefactTemplateCategory, which each have optional fields. DefaultValue is a
            // required UnicodeString of 1000, while FieldName is a String of 128, the same type
            // and length as DataStructureName in the previous layout.
            return new DataStructure()
            {
                DataStructureName = "Field",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // FieldId leads AllFields and is mirrored by the lone key entry at the end
                        // of this method.
                        FieldName = "FieldId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "FieldName",
                        DataType = DataTypes.String,
                        DataLength = 128,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DataTypeId",
                        DataType = DataTypes.Short,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DataLength",
                        DataType = DataTypes.Short,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DefaultValue",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "SpecialBehaviours",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "IsRequired",
                        DataType = DataTypes.Bool,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // A separate Field object for the key; only FieldName, DataType and
                        // IsRequired are repeated from the AllFields entry.
                        FieldName = "FieldId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns the Artefact layout, the largest here with sixteen fields. Besides the id and
        /// the audit block it holds ArtefactName (String, 128), the Int columns DesignVersionId,
        /// TemplateId, DataStructureId and Sequence, and two Byte columns, ArtefactTypeId and
        /// GenerationBehaviourId. DataStructureId carries the same name as the DataStructure
        /// layout's key.
        /// </summary>
        public static DataStructure CreateArtefactDataStructure()
        {
            // Only two fields in this layout are optional, ParentArtefactId and LastGeneratedAt.
            // ArtefactSummary and ArtefactDetails are both required Strings with DataLength 500;
            // they differ only in that ArtefactDetails also sets IsUnlimitedLength.
            return new DataStructure()
            {
                DataStructureName = "Artefact",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // ArtefactId is the auto-increment id, and its name reappears as a column
                        // in the ArtefactProperty layout.
                        FieldName = "ArtefactId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "DesignVersionId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactName",
                        DataType = DataTypes.String,
                        DataLength = 128,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTypeId",
                        DataType = DataTypes.Byte,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ParentArtefactId",
                        DataType = DataTypes.Int,
                        IsRequired = false
                    },
                    new Field()
                    {
                        FieldName = "TemplateId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DataStructureId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactSummary",
                        DataType = DataTypes.String,
                        DataLength = 500,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactDetails",
                        DataType = DataTypes.String,
                        IsUnlimitedLength = true,
                        DataLength = 500,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "GenerationBehaviourId",
                        DataType = DataTypes.Byte,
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
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // This one-field key list repeats ArtefactId without the AutoIncrement
                        // behaviour.
                        FieldName = "ArtefactId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns the ArtefactProperty layout of eight fields. It pairs an ArtefactId with an
        /// ArtefactTemplatePropertyId, both required Ints whose names equal the key names of the
        /// Artefact and ArtefactTemplateProperty layouts, and adds one value column before the
        /// audit block.
        /// </summary>
        public static DataStructure CreateArtefactPropertyDataStructure()
        {
            // ArtefactPropertyValue is a required String with IsUnlimitedLength set and DataLength
            // 50. The same pairing of the flag with 50 recurs in three ArtefactTemplateProperty
            // fields, so a change to how these two settings combine affects all four.
            return new DataStructure()
            {
                DataStructureName = "ArtefactProperty",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // The auto-increment id is added first, as in every layout here.
                        FieldName = "ArtefactPropertyId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplatePropertyId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactPropertyValue",
                        DataType = DataTypes.String,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // The key entry is ArtefactPropertyId alone; ArtefactId and
                        // ArtefactTemplatePropertyId are not part of the key list.
                        FieldName = "ArtefactPropertyId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns the ArtefactTemplate layout of fourteen fields. Every text column here uses
        /// UnicodeString, not only the audit CreatedBy and UpdatedBy ones, as in
        /// ArtefactTemplateHelper. Person, DataStructure, Artefact, ArtefactTemplateProperty and
        /// ArtefactTemplateCategory use String for their own text columns.
        /// </summary>
        public static DataStructure CreateArtefactTemplateDataStructure()
        {
            // Four columns are 1000 long: GenerationTemplatePath, DocumentationTemplatePath,
            // ArtefactNameTemplate and OutputNameTemplate. ArtefactTemplateCode and
            // PrimaryGenerationLanguageCode are 50 long, ArtefactTemplateName 100 and
            // ArtefactTemplateDescription 250. OutputEncodingId, a Byte, is the only non-text
            // column besides the id and the audit dates, and every field is required.
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplate",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // The name ArtefactTemplateId reappears as a column in both the
                        // ArtefactTemplateProperty and ArtefactTemplateHelper layouts.
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCode",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateName",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateDescription",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 250,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "GenerationTemplatePath",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DocumentationTemplatePath",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PrimaryGenerationLanguageCode",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactNameTemplate",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "OutputNameTemplate",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "OutputEncodingId",
                        DataType = DataTypes.Byte,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // A separate key Field for ArtefactTemplateId, carrying no
                        // SpecialFieldBehaviours value.
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns the ArtefactTemplateProperty layout of thirteen fields. It is the only layout in
        /// this class that uses DataTypes.Xml, for ValidationRulesXML and AllowedValuesXML, and it
        /// is tied by the ArtefactTemplateId column name to the ArtefactTemplate layout.
        /// </summary>
        public static DataStructure CreateArtefactTemplatePropertyDataStructure()
        {
            // PropertyName, PropertyFriendlyName and PropertyDecription are Strings of 100, 150
            // and 250. The three template and XML columns after them set IsUnlimitedLength with
            // DataLength 50, PropertyEditorTypeId is a Short, and every field is required.
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplateProperty",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // The auto-increment id is followed by ArtefactTemplateId, which has the
                        // same name as the ArtefactTemplate layout's key.
                        FieldName = "ArtefactTemplatePropertyId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "PropertyName",
                        DataType = DataTypes.String,
                        DataLength = 100,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PropertyFriendlyName",
                        DataType = DataTypes.String,
                        DataLength = 150,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PropertyDecription",
                        DataType = DataTypes.String,
                        DataLength = 250,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "DefaultValueTemplate",
                        DataType = DataTypes.String,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ValidationRulesXML",
                        DataType = DataTypes.Xml,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "AllowedValuesXML",
                        DataType = DataTypes.Xml,
                        IsUnlimitedLength = true,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "PropertyEditorTypeId",
                        DataType = DataTypes.Short,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // The key entry is ArtefactTemplatePropertyId only, rebuilt as its own
                        // Field object.
                        FieldName = "ArtefactTemplatePropertyId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns the ArtefactTemplateHelper layout of eight fields. These are the id,
        /// ArtefactTemplateId, a 150-long name and a 1000-long full type name, both UnicodeString,
        /// and then the audit block.
        /// </summary>
        public static DataStructure CreateArtefactTemplateHelperDataStructure()
        {
            // All fields are required. Apart from the audit block, only the id carries a
            // SpecialFieldBehaviours value.
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplateHelper",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // ArtefactTemplateHelperId is added first and marked AutoIncrement.
                        FieldName = "ArtefactTemplateHelperId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateHelperName",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 150,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateHelperFullTypeName",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 1000,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // This key entry holds the same name, type and required flag as the id
                        // above, as a distinct object.
                        FieldName = "ArtefactTemplateHelperId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }

        /// <summary>
        /// Returns the ArtefactTemplateCategory layout of ten fields. It holds a 50-long code and a
        /// 150-long name as Strings, an optional CodeGenTemplateSourceId, a
        /// ParentArtefactTemplateCategoryId and a Sequence, all three of them Ints.
        /// </summary>
        public static DataStructure CreateArtefactTemplateCategoryDataStructure()
        {
            // ParentArtefactTemplateCategoryId is marked required, whereas the Artefact layout's
            // ParentArtefactId is optional. CodeGenTemplateSourceId is the only optional field in
            // this layout.
            return new DataStructure()
            {
                DataStructureName = "ArtefactTemplateCategory",
                ContainsPII = false,
                AllFields =
                {
                    new Field()
                    {
                        // ArtefactTemplateCategoryId leads AllFields; the same name with a Parent
                        // prefix appears as a later column of this layout.
                        FieldName = "ArtefactTemplateCategoryId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.AutoIncrement,
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCategoryCode",
                        DataType = DataTypes.String,
                        DataLength = 50,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "ArtefactTemplateCategoryName",
                        DataType = DataTypes.String,
                        DataLength = 150,
                        IsRequired = true
                    },
                    new Field()
                    {
                        FieldName = "CodeGenTemplateSourceId",
                        DataType = DataTypes.Int,
                        IsRequired = false
                    },
                    new Field()
                    {
                        FieldName = "ParentArtefactTemplateCategoryId",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "Sequence",
                        DataType = DataTypes.Int,
                        IsRequired = true,
                    },
                    new Field()
                    {
                        FieldName = "CreatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "CreatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.CreatedByAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedAt",
                        DataType = DataTypes.DateTime,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedAtAuditField
                    },
                    new Field()
                    {
                        FieldName = "UpdatedBy",
                        DataType = DataTypes.UnicodeString,
                        DataLength = 100,
                        IsRequired = true,
                        SpecialFieldBehaviours = SpecialFieldBehaviours.UpdatedByAuditField
                    },
                },
                PrimaryKeyFields =
                {
                    new Field()
                    {
                        // This is the single key entry. Like every key entry in this class, it
                        // omits SpecialFieldBehaviours and is not the AutoIncrement-tagged object
                        // held in AllFields.
                        FieldName = "ArtefactTemplateCategoryId",
                        DataType = DataTypes.Int,
                        IsRequired = true
                    },
                }
            };
        }
    }
}
