/*
 * Declares an _Imports class with an empty protected Execute method, alongside the using
 * directives for the PotentialRisks namespace.
 */
using CalneDor.UIOrchestration.Settings.PotentialRisks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
namespace CalneDor.Blazor.WebUI.Components.Settings.PotentialRisks;

public class _Imports
{
	protected void Execute()
	{
	}
}
