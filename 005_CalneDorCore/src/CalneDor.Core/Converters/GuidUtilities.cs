using System;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Provides utility methods for working with GUIDs.
	/// </summary>
	public static class GuidUtilities
	{
		/// <summary>
		/// The standard D format for the guid. Eg, 00000000-0000-0000-0000-000000000000
		/// </summary>
		public static string NewGuid(GenerationContext context)
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Using the special "B" format which is enclosed in curly braces
		/// </summary>
		/// <returns></returns>
		public static string NewGuidInCurlyBraces(GenerationContext context)
		{
			return Guid.NewGuid().ToString("B");
		}
	}
}
