/*
 * Writes one OutputOperation asynchronously to whatever destination the implementation targets.
 */
using System.Threading.Tasks;

namespace CalneDor.CodeGen.OutputWriters
{
    public interface IOutputWriter
    {
        Task WriteOutputAsync(OutputOperation outputOperation);
    }
}
