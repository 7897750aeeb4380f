/*
 * Contract for reporting an exception with its sender, and for subscribing to the exceptions that
 * get reported.
 */
using System;

namespace CalneDor.UIOrchestration.General
{
    public interface IExceptionHandler
    {
        void ReportException(object sender, Exception exception);

        event EventHandler<ExceptionEventArgs> ExceptionReported;
    }
}
