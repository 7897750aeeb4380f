/*
 * Wire format of a signed license: an algorithm selector, the Base64 message and its signature.
 */
using System;

namespace CalneDor.Blazor.Licensing {

  [Serializable]
  internal class LicenseToken {

    public int AlgorithmId { get; set; }
    public string LicenseMessage { get; set; }
    public string MessageSignature { get; set; }
    public string TokenErrorURL { get; set; } = "http://www.vendor.example/tokenerror";
  }

}
