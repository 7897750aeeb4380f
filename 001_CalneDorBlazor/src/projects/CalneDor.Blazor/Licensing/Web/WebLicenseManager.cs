/*
 * Fetches a license from the renewal service and accepts it only after three ordered checks: HTTP
 * success, a signature check picked by the token's algorithm id, and a major/minor version match.
 * On success the raw token text goes to the file persister and a loaded result is returned. Any
 * failure, including thrown exceptions, is logged and yields the unloaded default.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using CalneDor.Core.Configuration;
using Microsoft.Extensions.Logging;

namespace CalneDor.Blazor.Licensing {

  internal class WebLicenseManager {

    public WebLicenseManager(ILogger logger, AppConfigurationManager configurationManager) {
      _logger = logger;
      _configurationManager = configurationManager;
    }

    internal async System.Threading.Tasks.Task<LicenseWebLoadResults> LoadLicenseAsync(FileLicenseManager localLicensePersister) {
      // Returned on every failure path, with IsLoaded false and License null.
      LicenseWebLoadResults defaultResults = new LicenseWebLoadResults();

      string keyCode = "YOUR_LICENSE_SERVICE_CODE";
      // Escaping stops reserved characters such as & or = from breaking the code query parameter.
      keyCode = Uri.EscapeDataString(keyCode);

      try {
        HttpContent requestContent = CreateRequestContent();

        // A new HttpClient with a fixed base address is created per call, and the relative path
        // below resolves against it.
        HttpClient httpClient = new HttpClient();
        httpClient.BaseAddress = new Uri("https://licensing-backend.example/");
        HttpResponseMessage httpResponseMessage = await httpClient.PostAsync($"api/RenewUnauthenticatedLicense?code={keyCode}", requestContent);

        if (!httpResponseMessage.IsSuccessStatusCode) {
          _logger.LogWarning($"Status code {httpResponseMessage.StatusCode} received during startup checks");
          return defaultResults;
        }

        string licenseTokenString = await httpResponseMessage.Content.ReadAsStringAsync();
        LicenseToken licenseToken = LicenseTokenSerialiser.Deserialise(licenseTokenString);

        ILicenseValidator licenseValidator = LicenseVerifierFactory.GetLicenseVerifier(licenseToken.AlgorithmId);
        // Verification runs before the payload is parsed, so JSON with a failed signature is never
        // deserialised into a License.
        bool verified = await licenseValidator.VerifySignatureAsync(licenseToken.LicenseMessage, licenseToken.MessageSignature);
        if (!verified) {
          _logger.LogWarning("Unrecognised signature received during startup checks");
          return defaultResults;
        }

        License license = LicenseSerialiser.Deserialise(licenseToken);
        bool valid = LicenseVersionChecker.IsValidForCurrentVersion(license);
        if (!valid) {
          _logger.LogWarning("Invalid version information received during startup checks");
          return defaultResults;
        }

        // Stores the raw token string, signature included, not the parsed License.
        await localLicensePersister.SaveLicenseTokenStringAsync(licenseTokenString);
        return new LicenseWebLoadResults(license);
      }
      catch(Exception e) {
        _logger.LogError(e.Message);
      }

      return defaultResults;
    }

    private HttpContent CreateRequestContent() {
      VersionInfo versionInfo = VersionRetriever.GetVersionInfo();
      string clientIdent = _configurationManager.GetClientIdentifier().ToString("B");

      // RequestedAt takes local time from DateTime.Now, which System.Text.Json writes as ISO 8601
      // with the local offset.
      LicenseRenewalRequestData licenseRenewalRequestData = new LicenseRenewalRequestData {
        MajorVersion = versionInfo.MajorVersion,
        MinorVersion = versionInfo.MinorVersion,
        PatchVersion = versionInfo.PatchVersion,
        ClientIdent = clientIdent,
        RequestedAt = DateTime.Now
      };
      string licenseRenewalRequestDataJson = JsonSerializer.Serialize(licenseRenewalRequestData);

      return new StringContent(licenseRenewalRequestDataJson, Encoding.UTF8, "application/json");
    }

    private readonly ILogger _logger;
    private readonly AppConfigurationManager _configurationManager;
  }

}
