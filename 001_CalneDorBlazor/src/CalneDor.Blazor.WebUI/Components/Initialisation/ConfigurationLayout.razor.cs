using CalneDor.Blazor.WebUI.Components.Settings;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

// ReSharper disable once CheckNamespace
namespace CalneDor.Blazor.WebUI.Components.Initialisation
{
	public partial class ConfigurationLayout
	{
	}
}
