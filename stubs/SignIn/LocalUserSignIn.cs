// Stands in for the Windows sign-in the product relied on: the local user is signed in, in role Users.
using System.Security.Principal;

namespace CalneDor.Blazor
{
	public static class LocalUserSignIn
	{
		public static void SignIn() =>
			Csla.ApplicationContext.User = new GenericPrincipal(new GenericIdentity(Environment.UserName, "Local"), ["Users"]);
	}
}
