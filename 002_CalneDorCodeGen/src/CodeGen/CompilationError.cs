/*
 * Holds the text of one template compilation error.
 */
namespace CalneDor.CodeGen
{
    public class CompilationError
    {
        public string ErrorText { get; set; }
    }
}
