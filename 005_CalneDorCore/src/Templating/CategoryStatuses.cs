/*
 * Byte-backed category status filter in which ActiveOnly is another name for Active, so both hold
 * the value 1.
 */
namespace CalneDor.Core.Templating
{
    public enum CategoryStatuses : byte
    {
        All = 0,
        Active = 1,
        ActiveOnly = Active
    }
}
