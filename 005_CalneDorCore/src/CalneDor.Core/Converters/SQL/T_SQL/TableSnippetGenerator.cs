/*
 * Generates T-SQL DDL for one Artefact's DataStructure: the column list of a CREATE TABLE with its
 * clustered primary key constraint, then ALTER TABLE default constraints and CREATE INDEX
 * statements. Column types come from DataTypeConverter, and the schema and file group are read
 * from artefact.Properties under SchemaName and FileGroup. The default and index builders end each
 * statement with a GO line and a blank line, so their output runs as separate batches in tools
 * that understand GO. Default constraint and index names are built from the table and field names
 * with spaces turned into underscores.
 */
using CalneDor.Core.CodeGen;
using System;
using System.Text;
using Index = CalneDor.Core.CodeGen.Index;

namespace CalneDor.Core.Converters.SQL.T_SQL
{
    public static class TableSnippetGenerator
    {
        /// <summary>
        /// Writes one item per field as [Name] type, with IDENTITY(1,1) for AutoIncrement and NOT
        /// NULL for required fields; optional fields get no nullability keyword. Items are joined
        /// by a comma, CRLF and indentLevel tabs, with no indent before the first.
        /// </summary>
        public static string GetFieldDefinitionsString(GenerationContext generationContext, Artefact artefact, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (artefact == null)
            {
                throw new ArgumentNullException("artefact");
            }

            if (artefact.DataStructure == null)
            {
                throw new ArgumentNullException("DataStructure");
            }

            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');
            var indentedCommaNewLine = ",\r\n" + result;

            foreach (Field field in artefact.DataStructure.Fields)
            {
                if (output.Length > 0)
                {
                    output.Append(indentedCommaNewLine);
                }

                output.Append('[');
                output.Append(field.FieldName);
                output.Append("] ");
                output.Append(DataTypeConverter.GetTypeName(generationContext, field));

                // IDENTITY(1,1) starts at 1 and steps by 1, so a required AutoIncrement Id of type
                // T reads [Id] T IDENTITY(1,1) NOT NULL.
                if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.AutoIncrement))
                {
                    output.Append(" IDENTITY(1,1)");
                }

                if (field.IsRequired)
                {
                    output.Append(" NOT NULL");
                }
            }

            // The constraint is appended as the last item only when key fields exist, matching the
            // check inside the constraint method, so no dangling comma is written for a keyless
            // table.
            if (artefact.DataStructure.PrimaryKeyFields.Count > 0)
            {
                output.Append(indentedCommaNewLine);
                output.Append(GetPrimaryKeyConstraintDefinitionString(generationContext, artefact, indentLevel));
            }

            return output.ToString();
        }

        /// <summary>
        /// Returns empty for a keyless structure. Otherwise it writes CONSTRAINT [PK_Table] PRIMARY
        /// KEY CLUSTERED, then an opening parenthesis on its own line at indentLevel tabs, the
        /// bracketed key columns one per line, and the closing parenthesis with fixed WITH options
        /// and ON [FileGroup], ending in CRLF. The first line has no indent because it follows the
        /// comma written by GetFieldDefinitionsString.
        /// </summary>
        public static string GetPrimaryKeyConstraintDefinitionString(GenerationContext generationContext, Artefact artefact, int indentLevel)
        {
            int counter = 0;
            String result = String.Empty;
            String indentString = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (artefact == null)
            {
                throw new ArgumentNullException("artefact");
            }

            if (artefact.DataStructure == null)
            {
                throw new ArgumentNullException("DataStructure");
            }

            if (artefact.DataStructure.PrimaryKeyFields.Count < 1)
            {
                return String.Empty;
            }

            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');
            // Key column lines sit one tab deeper than the parentheses; with indentLevel 1, keys A
            // and B are written as \t\t[A],\r\n\t\t[B].
            indentString = indentString.PadLeft(indentLevel + 1, '\t');
            String indentedCommaNewLine = ",\r\n" + indentString;

            output.Append("CONSTRAINT [PK_");
            output.Append(artefact.DataStructure.DataStructureName);
            output.Append("] PRIMARY KEY CLUSTERED\r\n");

            output.Append(result);
            output.Append("(\r\n");

            output.Append(indentString);

            foreach (Field field in artefact.DataStructure.PrimaryKeyFields)
            {
                if (counter > 0)
                {
                    output.Append(indentedCommaNewLine);
                }

                output.Append("[");
                output.Append(field.FieldName);
                output.Append("]");

                counter++;
            }

            output.Append("\r\n");

            output.Append(result);
            output.Append(") WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ");
            output.Append("ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [");
            output.Append(artefact.Properties["FileGroup"]);
            output.Append("]\r\n");

            return output.ToString();
        }

        /// <summary>
        /// Emits one ALTER TABLE ... ADD CONSTRAINT [DF_Table_Field] DEFAULT(value) FOR [Field]
        /// statement per field that has a default, each followed by GO and a blank line. Field
        /// Created Date on table Order Lines becomes constraint DF_Order_Lines_Created_Date, while
        /// FOR keeps [Created Date]. A structure with no defaults returns an empty string.
        /// </summary>
        public static string GetDefaultConstraintDefinitionsString(GenerationContext generationContext, Artefact artefact, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (artefact == null)
            {
                throw new ArgumentNullException("artefact");
            }

            if (artefact.DataStructure == null)
            {
                throw new ArgumentNullException("DataStructure");
            }

            String defaultValue;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in artefact.DataStructure.Fields)
            {
                defaultValue = GetDefaultValueForField(generationContext, field);

                if (!String.IsNullOrWhiteSpace(defaultValue))
                {
                    // The indent goes only before the second and later statements, since the first
                    // follows the caller's own indentation.
                    if (output.Length > 0)
                    {
                        output.Append(result);
                    }

                    output.Append("ALTER TABLE [");
                    output.Append(artefact.Properties["SchemaName"]);
                    output.Append("].[");
                    output.Append(artefact.DataStructure.DataStructureName);
                    output.Append("] ");

                    output.Append("ADD  CONSTRAINT [DF_");
                    output.Append(SanitiseName(artefact.DataStructure.DataStructureName));
                    output.Append("_");
                    output.Append(SanitiseName(field.FieldName));
                    output.Append("] DEFAULT(");
                    output.Append(defaultValue);
                    output.Append(")");

                    output.Append(" FOR [");
                    output.Append(field.FieldName);
                    output.Append("]\r\n");

                    output.Append("GO\r\n");
                    output.Append("\r\n");
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// Emits CREATE INDEX [IX_...] ON [Schema].[Table] (columns) followed by GO and a blank
        /// line for each index, indenting statements after the first as the default builder does;
        /// no indexes gives an empty string.
        /// </summary>
        public static string GetIndexDefinitionsString(GenerationContext generationContext, Artefact artefact, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (artefact == null)
            {
                throw new ArgumentNullException("artefact");
            }

            if (artefact.DataStructure == null)
            {
                throw new ArgumentNullException("DataStructure");
            }

            String indexName;
            String fieldList;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Index index in artefact.DataStructure.Indexes)
            {
                indexName = GetIndexName(generationContext, artefact, index);
                fieldList = GetIndexFieldList(generationContext, artefact, index);

                if (output.Length > 0)
                {
                    output.Append(result);
                }

                output.Append("CREATE INDEX [");
                output.Append(indexName);
                output.Append("] ");
                output.Append("ON [");
                output.Append(artefact.Properties["SchemaName"]);
                output.Append("].[");
                output.Append(artefact.DataStructure.DataStructureName);
                output.Append("] (");
                output.Append(fieldList);
                output.Append(")\r\n");

                output.Append("GO\r\n");
                output.Append("\r\n");
            }

            return output.ToString();
        }

        /// <summary>
        /// Picks the SQL default expression for a field. A non-blank DefaultValue wins outright and
        /// is returned as written. Otherwise the flags are checked in turn and each match
        /// overwrites result, so the last one wins: a field flagged both CreatedAtAuditField and
        /// Replication gets newsequentialid(), not getdate(). Timestamp flags map to getdate() and
        /// user flags to suser_sname(). No match leaves an empty string, which the caller skips.
        /// </summary>
        private static string GetDefaultValueForField(GenerationContext generationContext, Field field)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field");
            }

            if (!String.IsNullOrWhiteSpace(field.DefaultValue))
            {
                return field.DefaultValue;
            }

            if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.CreatedAtAuditField))
            {
                result = "getdate()";
            }

            if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
            {
                result = "getdate()";
            }

            if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.CreatedByAuditField))
            {
                result = "suser_sname()";
            }

            if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedByAuditField))
            {
                result = "suser_sname()";
            }

            if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.Replication))
            {
                result = "newsequentialid()";
            }

            return result;
        }

        /// <summary>
        /// Only spaces become underscores; other characters pass through unchanged, and a null name
        /// throws.
        /// </summary>
        private static String SanitiseName(String name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            name = name.Replace(" ", "_");

            return name;
        }

        /// <summary>
        /// The index name is IX_, the sanitised table name and an underscore, then the sanitised
        /// field names run together with no separator: fields Last Name and City on People give
        /// IX_People_Last_NameCity.
        /// </summary>
        private static string GetIndexName(GenerationContext generationContext, Artefact artefact, Index index)
        {
            StringBuilder output = new StringBuilder();
            output.Append("IX_");
            output.Append(SanitiseName(artefact.DataStructure.DataStructureName));
            output.Append("_");

            foreach (Field field in index.Fields)
            {
                output.Append(SanitiseName(field.FieldName));
            }

            return output.ToString();
        }

        /// <summary>
        /// Field names are joined with ", " and written without brackets, in index order, which
        /// also sets the key column order of the created index.
        /// </summary>
        private static string GetIndexFieldList(GenerationContext generationContext, Artefact artefact, Index index)
        {
            StringBuilder output = new StringBuilder();

            foreach (Field field in index.Fields)
            {
                if (output.Length > 0)
                {
                    output.Append(", ");
                }

                output.Append(field.FieldName);
            }

            return output.ToString();
        }
    }
}
