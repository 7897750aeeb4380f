/*
 * Describes a template source: its id and code, checks for existence and last-modified time, and
 * async initialise and definition-loading steps.
 */
using System;
using System.Threading.Tasks;


namespace CalneDor.CodeGen.Templating.Discovery
{
    public interface ICodeGenTemplateSource
    {
        int CodeGenTemplateSourceId { get; }

        string CodeGenTemplateSourceCode { get; }


        bool Exists();


        Task<DateTime> GetSourceLastModifiedAtAsync();

        Task InitialiseAsync();

        Task LoadDefinitionsAsync();
    }
}
