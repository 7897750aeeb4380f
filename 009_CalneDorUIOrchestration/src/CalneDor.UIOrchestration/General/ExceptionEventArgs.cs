/*
 * Carries one exception, fixed at construction, to subscribers of an exception event.
 */
using System;

namespace CalneDor.UIOrchestration.General
{
    public class ExceptionEventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
