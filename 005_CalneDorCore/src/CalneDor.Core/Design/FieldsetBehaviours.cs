/*
 * Flags stored as a long. General is 0, so AddEdit and User carry no bits.
 */
using System;

namespace CalneDor.Core.Design
{
  [Flags]
  public enum FieldsetBehaviours : long
  {
    General = 0,
    PrimaryKey = 1,
    ReadOnly = 2,
    Index = 4,

    AddEdit = General,
    User = General
  }
}
