/*
 * Builds stored procedure names for an artefact by passing the fixed language code "MSSQL" and a
 * per-operation template code to ArtefactNameConverter.GetTemplatedName. The methods differ only
 * in that template code, so every name comes from the same language.
 */
using CalneDor.Core.CodeGen;
using JetBrains.Annotations;

namespace CalneDor.Core.Converters.SQL
{
	public static class StoredProcedureNameConverter
	{
		/// <summary>
		/// Each operation here follows one pattern: a new operation needs only a new method with
		/// its own template code.
		/// </summary>
		public static string ToFetchListProcedureName(
			[NotNull] GenerationContext generationContext,
			[NotNull] Artefact artefact)
		{
			return ArtefactNameConverter.GetTemplatedName(generationContext, "MSSQL", artefact, "MSSQLNT:SP_FETCH_LIST");
		}

		public static string ToFetchProcedureName(
			[NotNull] GenerationContext generationContext,
			[NotNull] Artefact artefact)
		{
			return ArtefactNameConverter.GetTemplatedName(generationContext, "MSSQL", artefact, "MSSQLNT:SP_FETCH");
		}

		public static string ToInsertProcedureName(
			[NotNull] GenerationContext generationContext,
			[NotNull] Artefact artefact)
		{
			return ArtefactNameConverter.GetTemplatedName(generationContext, "MSSQL", artefact, "MSSQLNT:SP_INSERT");
		}

		public static string ToUpdateProcedureName(
			[NotNull] GenerationContext generationContext,
			[NotNull] Artefact artefact)
		{
			return ArtefactNameConverter.GetTemplatedName(generationContext, "MSSQL", artefact, "MSSQLNT:SP_UPDATE");
		}

		public static string ToDeleteProcedureName(
			[NotNull] GenerationContext generationContext,
			[NotNull] Artefact artefact)
		{
			// Callers get no null checks here beyond the annotations.
			return ArtefactNameConverter.GetTemplatedName(generationContext, "MSSQL", artefact, "MSSQLNT:SP_DELETE");
		}
	}
}
