using System.Collections.Generic;

namespace CalneDor.DocGen.Core
{
    /// <summary>
    /// A table's columns and the values of its rows.
    /// </summary>
    public class TableDefinition
    {
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public IList<TableRowValues> RowValues { get; } = new List<TableRowValues>();
    }

    public class TableRowValues
    {
        public IList<TableCellValue> Cells { get; } = new List<TableCellValue>();
    }

    public class TableCellValue
    {
        public string Value { get; set; }
    }
}
