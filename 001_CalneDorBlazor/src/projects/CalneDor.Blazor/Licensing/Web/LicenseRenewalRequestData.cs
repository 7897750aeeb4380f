/*
 * JSON body for a renewal request: version numbers, client identifier and the time of the request.
 */
using System;

namespace CalneDor.Blazor.Licensing {

  internal class LicenseRenewalRequestData {

    public int MajorVersion { get; set; }
    public int MinorVersion { get; set; }
    public int PatchVersion { get; set; }
    public string ClientIdent { get; set; }
    public DateTime RequestedAt { get; set; }
  }

}
