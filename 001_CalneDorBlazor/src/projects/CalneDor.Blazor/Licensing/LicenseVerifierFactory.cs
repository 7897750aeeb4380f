/*
 * Maps a token's algorithm id to a validator. Only id 1 is known and gives an RSA validator; any
 * other id throws ArgumentException.
 */
using System;

namespace CalneDor.Blazor.Licensing {

  internal static class LicenseVerifierFactory {

    internal static ILicenseValidator GetLicenseVerifier(int algorithmId) {
      switch (algorithmId) {
        case 1:
          return new RSALicenseTokenValidator("CalneDor.Blazor.Keys._1.public.pem");

        default:
          throw new ArgumentException("Logic error: Unknown algorithm requested!");
      }
    }
  }

}
