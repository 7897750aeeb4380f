/*
 * Creates code generators by resolving ICodeGenerator from the service provider on each call.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace CalneDor.CodeGen
{
    public class CodeGeneratorFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public CodeGeneratorFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public ICodeGenerator CreateCodeGenerator()
        {
            // GetService returns null when nothing is registered, and the cast passes that null on
            // to the caller.
            var codeGenerator = (ICodeGenerator)_serviceProvider.GetService(typeof(ICodeGenerator));

            return codeGenerator;
        }
    }
}
