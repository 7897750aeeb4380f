/*
 * Removes every space from a name, then applies Sanitise with the "FileName" setting.
 */
using CalneDor.Validation.Core;

namespace CalneDor.Core.Templating
{
	public static class NameNormaliser
	{
		public static string NormaliseName(string name)
		{
			var docNameWithoutSpaces = name.Replace(" ", "");
			return docNameWithoutSpaces.Sanitise( "FileName" );
		}
	}
}
