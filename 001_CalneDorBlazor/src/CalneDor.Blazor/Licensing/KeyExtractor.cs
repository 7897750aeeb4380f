/*
 * Returns the second non-empty CRLF-separated line, and throws IndexOutOfRangeException when there
 * are fewer.
 */
using System;
namespace CalneDor.Blazor.Licensing
{
	internal static class KeyExtractor
	{
		internal static string ExtractKey(string keyFileData)
		{
			var keyLines = keyFileData.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

			return keyLines[1];
		}
	}
}
