/*
 * Declares an empty class whose protected Execute method does nothing.
 */
namespace CalneDor.Blazor.WebUI.Components.Help {
	public class _Imports {
		protected void Execute() 
		{
		}
	}
}
