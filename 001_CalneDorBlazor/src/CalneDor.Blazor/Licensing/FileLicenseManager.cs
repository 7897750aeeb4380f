/*
 * Loads and saves a license token file in a per-version folder under local application data.
 * LoadLicenseAsync reads the file and deserialises the token. It checks the token's signature with
 * a verifier chosen by algorithm id, then deserialises the license and checks it against the
 * current version. Any failed step or exception gives a not-loaded result.
 * SaveLicenseTokenStringAsync writes a token string to the same path and replaces any existing
 * file.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace CalneDor.Blazor.Licensing
{
	internal class FileLicenseManager
	{
		private const string _filename = "calnedor.lic";
		private readonly ILogger _logger;

		public FileLicenseManager(ILogger logger)
		{
			_logger = logger;
		}

		public async Task<LicenseFileLoadResults> LoadLicenseAsync()
		{
			// This not-loaded result has IsLoaded false and License null, and every failure path
			// returns it.
			LicenseFileLoadResults defaultResult = new LicenseFileLoadResults();

			try
			{
				string filePath = this.BuildFilePath();

				if (File.Exists(filePath))
				{
					var jsonString = await ReadUTF8ContentsAsync(filePath);

					var serializedToken = LicenseTokenSerialiser.Deserialise(jsonString);

					//if license signing fails, we treat it has not loaded.
					if (!await LicenseVerifierFactory.GetLicenseVerifier(serializedToken.AlgorithmId).VerifySignatureAsync(serializedToken.LicenseMessage, serializedToken.MessageSignature))
					{
						return defaultResult;
					}

					var license = LicenseSerialiser.Deserialise(serializedToken);

					//if loaded, license not valid for current version it is treated as not loaded.
					if (!LicenseVersionChecker.IsValidForCurrentVersion(license))
					{
						return defaultResult;
					}

					return new LicenseFileLoadResults(license);
				}
				return defaultResult;
			}
			catch (Exception ex)
			{
				// Only the message is logged, so callers never see the exception.
				_logger.LogError(ex.Message);
				return defaultResult;
			}
		}

		internal async Task SaveLicenseTokenStringAsync(string tokenString)
		{
			try
			{
				string filepath = BuildFilePath();
				string directoryPath = Path.GetDirectoryName(filepath);
				byte[] licenseBytes = Encoding.UTF8.GetBytes(tokenString);
				if (!Directory.Exists(directoryPath))
				{
					Directory.CreateDirectory(directoryPath);
				}

				if (File.Exists(filepath))
				{
					// The file is deleted first because FileMode.CreateNew throws if the file
					// already exists.
					File.Delete(filepath);
				}

				using (FileStream stream = new FileStream(filepath, FileMode.CreateNew, FileAccess.Write))
				{
					await stream.WriteAsync(licenseBytes, 0, licenseBytes.Length);
					await stream.FlushAsync();
				}
			}
			catch (Exception ex)
			{
				// Save errors are only logged, and the caller gets no sign of failure.
				_logger.LogError(ex.Message);
			}
		}

		/// <summary>
		/// Builds path to the license file.
		/// </summary>
		/// <returns>path to file where license is or should be located.</returns>
		private string BuildFilePath()
		{
			var versionInfo = VersionRetriever.GetVersionInfo();

			// For version 2.1.3 this gives LocalApplicationData/CalneDor/2_1_3/calnedor.lic, so
			// each version reads and writes its own file.
			return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CalneDor"), $"{versionInfo.MajorVersion}_{versionInfo.MinorVersion}_{versionInfo.PatchVersion}"), _filename);
		}
		private async Task<string> ReadUTF8ContentsAsync(string filePath)
		{
			string jsonString;
			using (StreamReader reader = File.OpenText(filePath))
			{
				jsonString = await reader.ReadToEndAsync();
			}

			return jsonString;
		}
	}
}
