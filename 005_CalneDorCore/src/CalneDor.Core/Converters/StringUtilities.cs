namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Provides utility methods for working with string values.
	/// </summary>
	public static class StringUtilities
	{
		/// <summary>
		/// Determines whether the string specified is null or empty.
		/// This method is mostly a wrapper around the <see cref="string.IsNullOrEmpty"/> method.
		/// </summary>
		/// <param name="stringUnderTest">String under test</param>
		/// <returns>True if the specified string is null or empty; False otherwise.</returns>
		public static bool IsNullOrEmpty(string stringUnderTest)
		{
			return string.IsNullOrEmpty(stringUnderTest);
		}

		/// <summary>
		/// Determines whether the string specified is null, empty or comprised completely of whitespace
		/// This method is mostly a wrapper around the <see cref="string.IsNullOrWhiteSpace(string)"/> method.
		/// </summary>
		/// <param name="stringUnderTest">String under test</param>
		/// <returns>True if the specified string is null, empty or comprised completely of whitespace; False otherwise.</returns>
		public static bool IsNullOrWhitespace(string stringUnderTest)
		{
			return string.IsNullOrWhiteSpace(stringUnderTest);
		}
	}
}
