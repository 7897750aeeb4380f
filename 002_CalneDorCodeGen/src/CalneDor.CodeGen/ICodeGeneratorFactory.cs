/*
 * Produces an ICodeGenerator instance each time it is asked.
 */
namespace CalneDor.CodeGen
{
    public interface ICodeGeneratorFactory
    {
        ICodeGenerator CreateCodeGenerator();
    }
}
