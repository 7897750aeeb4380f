/*
 * Byte-backed selector passed to IDataStructureTemplateRepository.FetchListAsync. Default is
 * another name for All (0), and DataStructureTemplate is another name for UserSelectable (1).
 */
namespace CalneDor.Core.Templating.DataStructures
{
    public enum DataStructureTemplatesets : byte
    {
        All = 0,
        UserSelectable = 1,

        Default = All,
        DataStructureTemplate = UserSelectable
    }
}
