/*
 * Carries the text of one error reported by a generation run.
 */
namespace CalneDor.CodeGen
{
    public class GenerationError
    {
        public string ErrorText { get; set; }
    }
}
