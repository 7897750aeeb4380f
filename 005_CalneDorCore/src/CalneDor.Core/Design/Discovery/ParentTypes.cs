/*
 * Flags using the same bit values as ArtefactTypes. Root is 0, and All sets every bit, giving 255.
 */
using System;

namespace CalneDor.Core.Design.Discovery
{
  [Flags]
  public enum ParentTypes : byte
  {
    Root = 0,
    Solution = 1,
    Project = 4,
    Folder = 16,
    Item = 64,
    All = 255
  }
}
