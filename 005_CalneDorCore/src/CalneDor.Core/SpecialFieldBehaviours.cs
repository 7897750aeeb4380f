/*
 * Flags marking special field behaviours, with the audit fields in the highest bits.
 */
using System;

namespace CalneDor.Core
{
  [Flags]
  public enum SpecialFieldBehaviours
  {
    None = 0,
    Internal = 1,
    AutoIncrement = 1024,
    Timestamp = 2048,
    /// <summary>
    /// 4096 + 1 gives 4097, which includes the Internal bit, so a Replication value also tests as
    /// Internal.
    /// </summary>
    Replication = 4096 + 1,
    RowVersion = 8192,

    CreatedByAuditField = 16384,
    UpdatedByAuditField = 32768,
    CreatedAtAuditField = 65536,
    UpdatedAtAuditField = 131072
  }
}
