/*
 * Empty placeholder class whose Execute method does nothing.
 */
namespace CalneDor.Blazor.WebUI.Components.Design
{
  using System.Net.Http;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Authorization;
  public class _Imports
  {
    protected void Execute()
    {
    }
  }
}
