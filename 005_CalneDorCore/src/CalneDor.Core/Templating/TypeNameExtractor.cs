/*
 * Cuts an assembly-qualified name to type and assembly: "System.String, mscorlib, Version=..."
 * becomes "System.String, mscorlib".
 */
using System;

namespace CalneDor.Core.Templating
{
	public static class TypeNameExtractor
	{
		public static string GetUnversionedTypeName(Type type)
		{
			string[] parts = type.AssemblyQualifiedName.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			return string.Join(", ", new[] { parts[0].Trim(), parts[1].Trim() });
		}
	}
}
