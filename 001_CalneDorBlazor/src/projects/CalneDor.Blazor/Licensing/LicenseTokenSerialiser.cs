/*
 * Converts license tokens to and from JSON text.
 */
using System.Text.Json;

namespace CalneDor.Blazor.Licensing {

  internal static class LicenseTokenSerialiser {

    internal static string Serialise(LicenseToken token) {
      return JsonSerializer.Serialize(token);
    }

    internal static LicenseToken Deserialise(string token) {
      JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions();
      // Case-insensitive matching lets JSON with camelCase keys such as algorithmId still fill the
      // PascalCase properties.
      jsonSerializerOptions.PropertyNameCaseInsensitive = true;

      return JsonSerializer.Deserialize<LicenseToken>(token, jsonSerializerOptions);
    }
  }

}
