/*
 * Lists the template export formats; ZipFileV1, valued 1, is the only one.
 */
namespace CalneDor.CodeGen.Templating.Export
{
    public enum CodeGenTemplateExportFormats
    {
        ZipFileV1 = 1
    }
}
