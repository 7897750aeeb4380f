/*
 * Horizontal alignments a table column can take, with None as the zero default.
 */
namespace CalneDor.DocGen.Core
{
    public enum ColumnJustifications
    {
        None = 0,
        Left = 1,
        Centre = 2,
        Right = 3
    }
}
