/*
 * Reads a named manifest resource from the executing assembly as text, and KeyExtractor returns
 * one line of that text as the key.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace CalneDor.Blazor.Licensing
{
	internal static class EmbeddedResourceKeyRetriever
	{
		internal static async Task<string> ExtractEmbeddedResourceKeyAsync(string resourceName)
		{
			string keyFileContents;
			var assembly = Assembly.GetExecutingAssembly();
			// When no resource has this name the stream is null, and the StreamReader constructor
			// then throws ArgumentNullException.
			var stream = assembly.GetManifestResourceStream(resourceName);

			using (StreamReader reader = new StreamReader(stream))
			{
				//done async here as we are reading from resources on client.
				keyFileContents = await reader.ReadToEndAsync();
			}

			return KeyExtractor.ExtractKey(keyFileContents);
		}
	}
}
