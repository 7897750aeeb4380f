/*
 * Describes a data structure for code generation: its fields, primary key fields, indexes, which
 * operations it supports (all enabled by default) and whether it holds PII.
 */
using System.Collections.Generic;
using System.Linq;
using CalneDor.Core.Design;

namespace CalneDor.Core.CodeGen
{
  public class DataStructure
  {
    public string DataStructureName { get; set; }

    public IList<Field> AllFields { get; } = new List<Field>();

    /// <summary>
    /// Fields and EditableFields are rebuilt from AllFields on each read, so later additions show
    /// up in them.
    /// </summary>
    public IReadOnlyList<Field> Fields => AllFields.Where(f => !f.IsInternal).ToList();

    public IReadOnlyList<Field> EditableFields => AllFields.Where(f => f.IsEditable).ToList();
    
    public IList<Field> PrimaryKeyFields { get; } = new List<Field>();

    public IList<Index> Indexes { get; } = new List<Index>();

    public bool SupportsFetch { get; set; } = true;

    public bool SupportsFetchList { get; set; } = true;

    public bool SupportsInsert { get; set; } = true;

    public bool SupportsUpdate { get; set; } = true;

    public bool SupportsDelete { get; set; } = true;

    public bool ContainsPII { get; set; }
  }
}
