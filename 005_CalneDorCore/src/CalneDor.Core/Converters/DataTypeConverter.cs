using CalneDor.Core.CodeGen;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// This is a static wrapper around the IDataTypeConverter interface defined within a Language Definition. This makes
	/// it easier to use within templates, due to partial template method call constraints.
	/// </summary>
	public static class DataTypeConverter
	{
		/// <summary>
		/// Retrieves the type name for a primary mapped value of the supplied field.
		/// </summary>
		/// <param name="context">Generation context.</param>
		/// <param name="field">Field for which a type name is required.</param>
		/// <returns>Type name for the supplied field.</returns>
		public static string GetTypeName(GenerationContext context, Field field)
		{
			return context.PrimaryLanguageDefinition.DataTypeConverter.GetTypeName(context, field);
		}
	}
}
