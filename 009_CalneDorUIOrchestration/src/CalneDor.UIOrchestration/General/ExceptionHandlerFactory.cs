/*
 * Holds one process-wide IExceptionHandler resolved from a service provider; Initialize must run
 * before GetExceptionHandler, and a later Initialize call replaces the stored handler.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace CalneDor.UIOrchestration.General
{
    public static class ExceptionHandlerFactory
    {
        private static IExceptionHandler _exceptionHandler;


        public static void Initialize(IServiceProvider serviceProvider)
        {
            _exceptionHandler = serviceProvider.GetRequiredService<IExceptionHandler>();
        }

        public static IExceptionHandler GetExceptionHandler()
        {
            // GetRequiredService throws when no handler is registered, so this only fires when
            // Initialize has not run.
            if (_exceptionHandler == null)
            {
                throw new InvalidOperationException(
                    "ExceptionHandlerFactory must be initialised before use!");
            }
            return _exceptionHandler;
        }

    }
}
