/*
 * Decodes a token's LicenseMessage from Base64 to UTF-8 JSON and deserialises it into a License.
 */
using System;
using System.Text;
using System.Text.Json;

namespace CalneDor.Blazor.Licensing {

  internal static class LicenseSerialiser {

    internal static License Deserialise(LicenseToken licenseToken) {
      License license;

      // Malformed Base64 throws FormatException, so callers must handle it.
      byte[] licenseMessageData = Convert.FromBase64String(licenseToken.LicenseMessage);
      string licenseMessage = Encoding.UTF8.GetString(licenseMessageData);
      license = JsonSerializer.Deserialize<License>(licenseMessage);

      return license;
    }
  }

}
