/*
 * Holds a fixed negative int identifier.
 */
namespace CalneDor.Core.Templating.DataStructures
{
    public static class BuiltInDataStructureTemplates
    {
        /// <summary>
        /// As a const, this value is compiled into every calling assembly, so changing it means
        /// rebuilding those callers.
        /// </summary>
        public const int AuditFields = -1;
    }
}
