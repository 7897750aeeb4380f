/*
 * Persisted settings; each new instance gets a random client identifier and an empty connection
 * string.
 */
using System;

namespace CalneDor.Core.Configuration
{
  [Serializable]
  public class StoredConfiguration
  {
    public Guid ClientIdentifier { get; set; } = Guid.NewGuid();
    public string ConnectionString { get; set; } = String.Empty;
    public bool HasSeenIntroduction { get; set; }
  }
}
