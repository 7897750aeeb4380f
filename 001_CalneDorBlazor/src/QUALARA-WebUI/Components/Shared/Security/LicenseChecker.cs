using System.Threading.Tasks;
using CalneDor.Core.Configuration;
using Microsoft.Extensions.Logging;
using CalneDor.Core.Licensing;
using System;

namespace CalneDor.Blazor.Licensing
{
	/// <summary>
	/// Class for checking license status.
	/// </summary>
	public static class LicenseChecker
	{
		private static LicenseStatuses _checkResult;
		/// <summary>
		/// Determines the license status from locally stored license and from license service.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="configurationManager">The configuration manager.</param>
		/// <returns></returns>
		public static async Task<LicenseStatuses> CheckLicenseStatusAsync(ILogger logger, AppConfigurationManager configurationManager)
		{
			License license = null;
			FileLicenseManager fileLicenseManager;

			try
			{
				fileLicenseManager = new FileLicenseManager(logger);
				var licenseFileResults = await fileLicenseManager.LoadLicenseAsync();
				if(licenseFileResults.IsLoaded)
				{
					license = licenseFileResults.License;
				}

				if(license == null || license.RefreshRequiredAt < DateTime.Now)
				{
					var webLicenseManager = new WebLicenseManager(logger, configurationManager);
					var licenseWebResults = await webLicenseManager.LoadLicenseAsync(fileLicenseManager);
					if(licenseWebResults.IsLoaded)
					{
						license = licenseWebResults.License;
					}
				}

				return CalculateLicenseStatus(license);
			}
			catch (Exception ex)
			{
				logger.LogError(ex.Message);
				return LicenseStatuses.NotInstalled;
			}
			
		}

		private static LicenseStatuses CalculateLicenseStatus(License license)
		{
			if(license == null)
			{
				_checkResult = LicenseStatuses.NotInstalled | LicenseStatuses.Error;
			}
			else if(license.RetiredAt < DateTime.Now)
			{
				_checkResult = LicenseStatuses.Retired;
			}
			else if(license.ExpiresAt < DateTime.Now)
			{
				_checkResult = LicenseStatuses.Expired | LicenseStatuses.NotInstalled;
			}
			else if(license.ExpiresAt < DateTime.Now.AddDays(7))
			{
				_checkResult = LicenseStatuses.InGrace | LicenseStatuses.VersionValid; 
			}
			else if(license.DeprecatedAt < DateTime.Now)	//order in this method is important as we want highest severity (i.e. license is longest-running problem)
			{												//first.
				_checkResult = LicenseStatuses.Deprecated | LicenseStatuses.VersionValid;
			}
			else
			{
				_checkResult = LicenseStatuses.VersionValid;
			}

			return _checkResult;
		}
	}
}
