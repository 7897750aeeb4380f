/*
 * Int16-backed kinds of template source. Only 1 and 2 are defined, so the default value 0 has no
 * name.
 */
namespace CalneDor.Core.Templating
{
    using System;

    public enum CodeGenTemplateSourceTypes : Int16
    {
        AssemblyFile = 1,
        ZipFile = 2,

        /// <summary>
        /// These aliases share their targets' values. AssemblyFilesInFolder is 1, and
        /// ZipFilesInFolder and CodeGenFiles are both 2, so code cannot tell them apart at run
        /// time.
        /// </summary>
        AssemblyFilesInFolder = AssemblyFile,
        ZipFilesInFolder = ZipFile,
        CodeGenFiles = ZipFile
    }
}
