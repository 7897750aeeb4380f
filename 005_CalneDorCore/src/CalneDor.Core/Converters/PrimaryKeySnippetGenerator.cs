using System;
using System.Text;
using CalneDor.Core.CodeGen;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Generates common snippets based on the primary key of a data structure.
	/// </summary>
	public static class PrimaryKeySnippetGenerator
	{
		
		/// <summary>
		/// Generates a comma separated list of method parameter definitions based on the primary key fields
		/// of the specified <see cref="IGenerationTarget"/>.
		/// </summary>
		/// <param name="generationContext">Generation context</param>
		/// <param name="dataStructure">Source data structure</param>
		/// <returns>Comma separated string of primary key fields</returns>
		/// <exception cref="ArgumentNullException"><see cref="dataStructure"/> or <see cref="generationContext"/> were null</exception>
		public static string GetMethodParameterDefinitionsString(
			GenerationContext generationContext,
			DataStructure dataStructure)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (dataStructure == null) 
				throw new ArgumentNullException(nameof(dataStructure));

			var sb = new StringBuilder();
			foreach (var field in dataStructure.PrimaryKeyFields)
			{
				if (sb.Length > 0)
					sb.Append(generationContext.PrimaryLanguageDefinition.ParameterSeparator);
				sb.Append(FieldNameConverter.ToMethodParameterDefinition(generationContext, field));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Generates a simple comma separated list of parameter values to pass straight through to another
		/// method.
		/// 
		/// Eg, 
		/// 
		/// using( result = objectXyz( param1, param2, 3 ) )
		/// 
		/// In the example above, "param1, param2, 3" would be returned.
		/// </summary>
		/// <param name="generationContext">Generation context</param>
		/// <param name="dataStructure">Source data structure</param>
		/// <returns>Comma separated string of primary key fields</returns>
		/// <exception cref="ArgumentNullException"><see cref="dataStructure"/> or <see cref="generationContext"/> were null</exception>
		public static string GetPassthroughCallParametersString(
			GenerationContext generationContext,
			DataStructure dataStructure)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (dataStructure == null) 
				throw new ArgumentNullException(nameof(dataStructure));

			var sb = new StringBuilder();
			foreach (var field in dataStructure.PrimaryKeyFields)
			{
				if (sb.Length > 0)
					sb.Append(generationContext.PrimaryLanguageDefinition.ParameterSeparator);
				sb.Append(FieldNameConverter.ToMethodParameterName(generationContext, field));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Generates a comma separated list of parameter names based on the primary key fields of the
		/// specified data structure, incorporatin an object name reference at the parameter level.
		/// 
		/// Eg:
		/// 
		/// using( result = mySourceObject.Method( mySourceObject.Param1, mySourceObject.Param2 ) )
		/// 
		/// In the above example, "mySourceObject.Param1, mySourceObject.Param2" would be returned.
		/// </summary>
		/// <param name="generationContext">Generation context</param>
		/// <param name="dataStructure">Source data structure</param>
		/// <param name="objectName">Name of source object to use</param>
		/// <returns>Comma separated string of primary key fields</returns>
		/// <exception cref="ArgumentNullException"><see cref="dataStructure"/> or <see cref="generationContext"/> or <see cref="objectName"/> were null</exception>
		public static string GetObjectInstancePropertiesAsParametersString(
			GenerationContext generationContext,
			DataStructure dataStructure,
			string objectName)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (dataStructure == null) 
				throw new ArgumentNullException(nameof(dataStructure));
			if (objectName == null) 
				throw new ArgumentNullException(nameof(objectName));

			var sb = new StringBuilder();
			foreach (var field in dataStructure.PrimaryKeyFields)
			{
				if (sb.Length > 0)
					sb.Append(generationContext.PrimaryLanguageDefinition.ParameterSeparator);
				sb.Append(objectName);
				sb.Append(generationContext.PrimaryLanguageDefinition.ObjectToPropertySeparator);
				sb.Append(FieldNameConverter.ToClassLevelPropertyName(generationContext, field));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Generates a comma separated list of local variable eferences based on the primary key fields of the
		/// specified data structure.
		/// 
		/// Eg:
		/// 
		/// using( result = string.IsNullOrEmpty( line1 ) )
		/// 
		/// In the above example, "line1" would be returned.
		/// </summary>
		/// <param name="generationContext">Generation context</param>
		/// <param name="dataStructure">Source data structure</param>
		/// <returns>Comma separated string of primary key fields</returns>
		/// <exception cref="ArgumentNullException"><see cref="dataStructure"/> or <see cref="generationContext"/> were null</exception>
		public static string GetLocalVariablesAsParametersString(
			GenerationContext generationContext,
			DataStructure dataStructure)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (dataStructure == null) 
				throw new ArgumentNullException(nameof(dataStructure));

			var sb = new StringBuilder();
			foreach (var field in dataStructure.PrimaryKeyFields)
			{
				if (sb.Length > 0)
					sb.Append(generationContext.PrimaryLanguageDefinition.ParameterSeparator);
				sb.Append(FieldNameConverter.ToLocalVariableName(generationContext, field));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Generates a filter statement based on the primary key fields of the supplied data structure, combining calls
		/// to the properties of the specified item name supplied, using the following format:
		/// 
		/// [itemName].[pkFieldPropertyNameIdeal] [operator] [pkFieldLocalVariableNameIdeal] (AND between each)
		/// </summary>
		/// <param name="generationContext">Generation context</param>
		/// <param name="dataStructure">Source data structure</param>
		/// <returns></returns>
		public static string GetFilterStatementString(
			GenerationContext generationContext,
			DataStructure dataStructure, 
			string itemName)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (dataStructure == null) 
				throw new ArgumentNullException(nameof(dataStructure));
			if (itemName == null) 
				throw new ArgumentNullException(nameof(itemName));

			var sb = new StringBuilder();
			foreach (var field in dataStructure.PrimaryKeyFields)
			{
				if (sb.Length > 0)
				{
					sb.Append(" ");
					sb.Append(generationContext.PrimaryLanguageDefinition.LogicalANDOperator);
					sb.Append(" ");
				}
				sb.Append(itemName);
				sb.Append(generationContext.PrimaryLanguageDefinition.ObjectToPropertySeparator);
				sb.Append(FieldNameConverter.ToClassLevelPropertyName(generationContext, field));
				sb.Append(" ");
				sb.Append(generationContext.PrimaryLanguageDefinition.EqualityOperator);
				sb.Append(" ");
				sb.Append(FieldNameConverter.ToLocalVariableName(generationContext, field));
			}
			return sb.ToString();
		}
	}
}
