/*
 * Builds the T-SQL fragments of stored procedures for one DataStructure: parameter lists, WHERE
 * clauses, column and value lists, and SELECT statements that copy identity and audit timestamps
 * into OUTPUT parameters. Parameter names and definitions come from FieldNameConverter, while
 * table and column names go in brackets as they stand. Most list builders prefix each item with
 * indentLevel tabs, join items with a comma and CRLF, then Trim, so the first item sits unindented
 * after the template's own text. The insert column and value lists skip the same fields, and the
 * SELECT statements assign parameters of the kinds marked OUTPUT.
 */
using CalneDor.Core.CodeGen;
using System;
using System.Text;

namespace CalneDor.Core.Converters.SQL.T_SQL
{
    public static class StoredProcedureSnippetGenerator
    {
        /// <summary>
        /// Declares one parameter per primary key field. At indentLevel 1 with key fields A and B,
        /// each item is a tab plus its FieldNameConverter definition, joined by ",\r\n"; Trim drops
        /// the leading tab of the first, giving defA,\r\n\tdefB. No key fields gives an empty
        /// string.
        /// </summary>
        public static string GetStandardPrimaryKeyParameterDefinitionsString(GenerationContext generationContext, DataStructure dataStructure, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            String parameter;
            StringBuilder output = new StringBuilder();
            // PadLeft on the empty string yields indentLevel tabs; a negative level throws
            // ArgumentOutOfRangeException.
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.PrimaryKeyFields)
            {
                parameter = FieldNameConverter.ToMethodParameterDefinition(generationContext, field);

                if (output.Length > 0)
                {
                    output.Append(",\r\n");
                }

                output.Append(result);
                output.Append(parameter);
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Builds a WHERE clause that equates each primary key column, qualified with the table
        /// name, to its parameter. For table Orders with keys Id and Line at indentLevel 2, the
        /// text is WHERE, four tabs, [Orders].[Id] = the Id parameter, then CRLF, two tabs, AND,
        /// five tabs, [Orders].[Line] = the Line parameter. An empty key list returns an empty
        /// string with no WHERE.
        /// </summary>
        public static string GetStandardPrimaryKeyWhereClauseString(GenerationContext generationContext, DataStructure dataStructure, int indentLevel)
        {
            int counter = 0;
            String leadWhereClause = "WHERE\t\t\t\t";
            String andWhereClause = "AND\t\t\t\t\t";
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            String parameter;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.PrimaryKeyFields)
            {
                parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                // counter, not output length, decides between WHERE and AND: the first condition
                // must open the clause, and every later one goes on its own indented line.
                if (counter == 0)
                {
                    output.Append(leadWhereClause);
                }
                else
                {
                    output.Append("\r\n");
                    output.Append(result);
                    output.Append(andWhereClause);
                }

                output.Append("[");
                output.Append(dataStructure.DataStructureName);
                output.Append("].[");
                output.Append(field.FieldName);
                output.Append("] = ");
                output.Append(parameter);

                counter += 1;
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Builds the same key conditions, then adds one more on the first field flagged
        /// UpdatedAtAuditField, so the statement matches a row only while its stored timestamp
        /// equals the parameter value.
        /// </summary>
        public static string GetPrimaryKeyAndConcurrencyWhereClauseString(GenerationContext generationContext, DataStructure dataStructure, int indentLevel)
        {
            int counter = 0;
            String leadWhereClause = "WHERE\t\t\t\t";
            String andWhereClause = "AND\t\t\t\t\t";
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            String parameter;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.PrimaryKeyFields)
            {
                parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                if (counter == 0)
                {
                    output.Append(leadWhereClause);
                }
                else
                {
                    output.Append("\r\n");
                    output.Append(result);
                    output.Append(andWhereClause);
                }

                output.Append("[");
                output.Append(dataStructure.DataStructureName);
                output.Append("].[");
                output.Append(field.FieldName);
                output.Append("] = ");
                output.Append(parameter);

                counter += 1;
            }

            // counter carries over from the key loop. With keys present, the timestamp becomes an
            // AND line; with no keys, it opens the clause with WHERE itself. A structure with no
            // such field gets only the key conditions.
            foreach (Field field in dataStructure.Fields) // Concurrency field
            {
                // HasFlag tests one bit of the SpecialFieldBehaviours flags, so a field that
                // carries other flags as well still qualifies.
                if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
                {
                    parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                    if (counter == 0)
                    {
                        output.Append(leadWhereClause);
                    }
                    else
                    {
                        output.Append("\r\n");
                        output.Append(result);
                        output.Append(andWhereClause);
                    }

                    output.Append("[");
                    output.Append(dataStructure.DataStructureName);
                    output.Append("].[");
                    output.Append(field.FieldName);
                    output.Append("] = ");
                    output.Append(parameter);

                    counter += 1;

                    // Scanning stops at the first UpdatedAtAuditField; any later ones add no
                    // condition.
                    break; // Only one AuditField
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Lists every field as [Table].[Field], one per line, for a SELECT column list. Table
        /// People with Id and Name at indentLevel 3 gives [People].[Id],\r\n\t\t\t[People].[Name].
        /// </summary>
        public static string GetStandardFieldSelectionString(GenerationContext generationContext, DataStructure dataStructure, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.Fields)
            {
                if (output.Length > 0)
                {
                    output.Append(",\r\n");
                }

                output.Append(result);
                output.Append("[");
                output.Append(dataStructure.DataStructureName);
                output.Append("].[");
                output.Append(field.FieldName);
                output.Append("]");
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Declares a parameter for every field, not only those written. AutoIncrement,
        /// CreatedAtAuditField and UpdatedAtAuditField parameters get OUTPUT, so the procedure can
        /// hand back the identity and timestamps it sets through the SELECT statements built below.
        /// </summary>
        public static string GetInsertParameterDefinitionsString(GenerationContext generationContext, DataStructure dataStructure, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            String parameter;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.Fields)
            {
                if (output.Length > 0)
                {
                    output.Append(",\r\n");
                }

                parameter = FieldNameConverter.ToMethodParameterDefinition(generationContext, field);

                output.Append(result);
                output.Append(parameter);

                // A field may hold several flags; any one of the three is enough for OUTPUT.
                if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.AutoIncrement) || field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.CreatedAtAuditField) || field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
                {
                    output.Append(" OUTPUT");
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Column list for INSERT: it skips IsAutoGenerated fields and leaves names unqualified.
        /// GetInsertParametersString skips exactly the same fields in the same order, which keeps
        /// each value aligned with its column by position, so changing the filter in one requires
        /// changing it in the other.
        /// </summary>
        public static string GetInsertFieldSelectionString(GenerationContext generationContext, DataStructure dataStructure, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.Fields)
            {
                if (!field.IsAutoGenerated)
                {
                    if (output.Length > 0)
                    {
                        output.Append(",\r\n");
                    }

                    output.Append(result);
                    output.Append("[");
                    output.Append(field.FieldName);
                    output.Append("]");
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Value list for INSERT, matched one to one with GetInsertFieldSelectionString. CreatedAt
        /// and UpdatedAt audit fields take nowParameterName instead of their own parameter, so both
        /// timestamps of a new row receive the same value; every other field takes its own
        /// parameter name.
        /// </summary>
        public static string GetInsertParametersString(GenerationContext generationContext, DataStructure dataStructure, string nowParameterName, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            if (nowParameterName == null)
            {
                throw new ArgumentNullException("nowParameterName");
            }

            String parameter;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.Fields)
            {
                if (!field.IsAutoGenerated)
                {
                    if (output.Length > 0)
                    {
                        output.Append(",\r\n");
                    }

                    output.Append(result);

                    if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.CreatedAtAuditField) || field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
                    {
                        output.Append(nowParameterName);
                    }
                    else
                    {
                        parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                        output.Append(parameter);
                    }
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Returns SELECT followed by parameter = now for each CreatedAt or UpdatedAt audit field,
        /// joined by ", " on one line. For example, SELECT pCreated = now, pUpdated = now sets the
        /// OUTPUT parameters to the value the insert stored.
        /// </summary>
        public static string GetInsertAuditParametersUpdateStatement(GenerationContext generationContext, DataStructure dataStructure, string nowParameterName)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            if (nowParameterName == null)
            {
                throw new ArgumentNullException("nowParameterName");
            }

            String parameter;
            StringBuilder output = new StringBuilder();

            foreach (Field field in dataStructure.Fields)
            {
                if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.CreatedAtAuditField) || field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
                {
                    if (output.Length > 0)
                    {
                        output.Append(", ");
                    }

                    parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                    output.Append(parameter);
                    output.Append(" = ");
                    output.Append(nowParameterName);
                }
            }

            // output stays empty when no audit timestamp field exists, and the method then returns
            // the initial empty result rather than a bare SELECT.
            if (output.Length > 0)
            {
                result = "SELECT " + output.ToString();
            }

            return result;
        }

        /// <summary>
        /// Produces SELECT parameter = SCOPE_IDENTITY() for an AutoIncrement field, or an empty
        /// string if there is none. SCOPE_IDENTITY returns the last identity value inserted in the
        /// current scope, so this statement has to run after the INSERT it reports on.
        /// </summary>
        public static string GetInsertAutoIncrementParameterUpdateStatement(GenerationContext generationContext, DataStructure dataStructure)
        {
            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            String parameter;
            StringBuilder output = new StringBuilder();

            // Fields are walked in declaration order and the loop breaks on the first match, so
            // with two AutoIncrement fields only the earlier one is reported.
            foreach (Field field in dataStructure.Fields)
            {
                if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.AutoIncrement))
                {
                    parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                    output.Append("SELECT ");
                    output.Append(parameter);
                    output.Append(" = SCOPE_IDENTITY()");

                    break;
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// Declares every field as a parameter, like the insert list, but only UpdatedAtAuditField
        /// parameters are OUTPUT, because the update assignment skips AutoIncrement and CreatedAt
        /// fields.
        /// </summary>
        public static string GetUpdateParameterDefinitionsString(GenerationContext generationContext, DataStructure dataStructure, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            String parameter;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.Fields)
            {
                if (output.Length > 0)
                {
                    output.Append(",\r\n");
                }

                parameter = FieldNameConverter.ToMethodParameterDefinition(generationContext, field);

                output.Append(result);
                output.Append(parameter);

                if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
                {
                    output.Append(" OUTPUT");
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// SET list for UPDATE with unqualified column names. AutoIncrement, CreatedAt and
        /// CreatedBy fields are left out, so identity and creation audit values stay as stored.
        /// UpdatedAt takes nowParameterName, and every other field, UpdatedBy included, takes its
        /// own parameter. For example, Id (AutoIncrement), Name and Modified (UpdatedAt) at
        /// indentLevel 1 give [Name] = the Name parameter,\r\n\t[Modified] = now.
        /// </summary>
        public static string GetUpdateFieldAssignmentString(GenerationContext generationContext, DataStructure dataStructure, string nowParameterName, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            String parameter;
            StringBuilder output = new StringBuilder();
            result = result.PadLeft(indentLevel, '\t');

            foreach (Field field in dataStructure.Fields)
            {
                if (!field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.AutoIncrement) &&
                    !field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.CreatedAtAuditField) &&
                    !field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.CreatedByAuditField))
                {
                    // Both branches add the separator themselves because a skipped field writes
                    // nothing; output length, not loop position, shows whether an item came
                    // before.
                    if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
                    {
                        if (output.Length > 0)
                        {
                            output.Append(",\r\n");
                        }

                        output.Append(result);
                        output.Append("[");
                        output.Append(field.FieldName);
                        output.Append("] = ");
                        output.Append(nowParameterName);
                    }
                    else
                    {
                        if (output.Length > 0)
                        {
                            output.Append(",\r\n");
                        }

                        parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                        output.Append(result);
                        output.Append("[");
                        output.Append(field.FieldName);
                        output.Append("] = ");
                        output.Append(parameter);
                    }
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Works like the insert version but for UpdatedAtAuditField fields only: it returns SELECT
        /// parameter = now, or an empty string when the structure has none, so the caller can read
        /// back the timestamp the update wrote.
        /// </summary>
        public static string GetUpdateAuditParametersUpdateStatement(GenerationContext generationContext, DataStructure dataStructure, string nowParameterName)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (dataStructure == null)
            {
                throw new ArgumentNullException("dataStructure");
            }

            if (nowParameterName == null)
            {
                throw new ArgumentNullException("nowParameterName");
            }

            String parameter;
            StringBuilder output = new StringBuilder();

            foreach (Field field in dataStructure.Fields)
            {
                // CreatedAtAuditField is ignored here, unlike in the insert variant, because the
                // update assignment never changes the creation timestamp.
                if (field.SpecialFieldBehaviours.HasFlag(SpecialFieldBehaviours.UpdatedAtAuditField))
                {
                    if (output.Length > 0)
                    {
                        output.Append(", ");
                    }

                    parameter = FieldNameConverter.ToMethodParameterName(generationContext, field);

                    output.Append(parameter);
                    output.Append(" = ");
                    output.Append(nowParameterName);
                }
            }

            if (output.Length > 0)
            {
                result = "SELECT " + output.ToString();
            }

            return result;
        }
    }
}
