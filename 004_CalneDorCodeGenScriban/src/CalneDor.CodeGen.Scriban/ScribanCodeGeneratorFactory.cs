namespace CalneDor.CodeGen.Scriban
{
    /// <summary>
    /// Factory for the generation of Scriban code generation objects
    /// </summary>
    public class ScribanCodeGeneratorFactory : ICodeGeneratorFactory
    {
        /// <summary>
        /// Create an <see cref="ICodeGenerator"/>
        /// </summary>
        /// <returns>The code generator</returns>
        public ICodeGenerator CreateCodeGenerator()
        {
            return new ScribanCodeGenerator();
        }
    }
}
