/*
 * RSA implementation of the validator: on each call it loads a public key from a named embedded
 * resource and verifies the signature with it.
 */
using System.Threading.Tasks;

namespace CalneDor.Blazor.Licensing {

  internal class RSALicenseTokenValidator : ILicenseValidator {

    public RSALicenseTokenValidator(string publicKeyResource) {
      _publicKeyResource = publicKeyResource;
    }

    public async Task<bool> VerifySignatureAsync(string message, string signature) {
      string publicKey = await EmbeddedResourceKeyRetriever.ExtractEmbeddedResourceKeyAsync(_publicKeyResource);

      return RSAVerifier.VerifySignature(message, signature, publicKey);
    }

    private readonly string _publicKeyResource;
  }

}
