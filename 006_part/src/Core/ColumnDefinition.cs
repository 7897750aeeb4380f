namespace CalneDor.DocGen.Core
{
    public class ColumnDefinition
    {
        public string ColumnName { get; set; }

        /// <summary>
        /// The column's width, in twentieths of a point.
        /// </summary>
        public int ColumnWidth { get; set; }

        public ColumnJustifications ColumnJustification { get; set; }
    }
}
