/*
 * Plain data pairing a feature name with whether it is enabled.
 */
namespace CalneDor.Blazor.Licensing {

  internal class LicenseFeature {

    public string FeatureName { get; set; }
    public bool Enabled { get; set; }
  }

}
