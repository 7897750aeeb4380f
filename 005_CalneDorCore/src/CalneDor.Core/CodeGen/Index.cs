/*
 * A serializable index definition holding an ordered list of fields that starts empty.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core.CodeGen
{
  [Serializable]
  public class Index
  {
    public IList<Field> Fields { get; } = new List<Field>();
  }
}
