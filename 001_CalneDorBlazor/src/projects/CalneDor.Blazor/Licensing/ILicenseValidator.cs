/*
 * Contract for asynchronously checking a signature against its message text.
 */
using System.Threading.Tasks;

namespace CalneDor.Blazor.Licensing {

  internal interface ILicenseValidator {

    Task<bool> VerifySignatureAsync(string message, string signature);
  }
}
