/*
 * Checks that a user who is only in the Guests role is refused the language list with a
 * SecurityException before the repository is reached, and that the same fetch succeeds once the
 * local user is signed in.
 */
using System.Security.Principal;
using CalneDor.Blazor;
using CalneDor.Core.Languages;
using Csla;
using Csla.Security;
using Xunit;

namespace CalneDor.Tests.Core;

public class AuthorizationTests
{
	[Fact]
	public async Task Fetch_IsRefusedToAUserNotInUsers()
	{
		// Use already signs the local user in, so the guest principal set below replaces that user
		// for the refused fetch.
		var store = new CoreStore().Use();
		// Clearing the cache means the fetch count below depends only on this test.
		await LanguageList.ClearCacheAsync();
		ApplicationContext.User = new GenericPrincipal(new GenericIdentity("visitor"), ["Guests"]);

		await Assert.ThrowsAsync<SecurityException>(() => LanguageList.GetLanguageListAsync());
		Assert.Equal(0, store.LanguageFetches);

		LocalUserSignIn.SignIn();
		Assert.Equal("CS", Assert.Single(await LanguageList.GetLanguageListAsync()).LanguageCode);
	}
}
