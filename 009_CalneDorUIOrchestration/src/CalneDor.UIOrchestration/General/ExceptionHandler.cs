/*
 * Turns each ReportException call into an ExceptionReported event carrying the sender and
 * exception; with no subscribers the report is simply dropped.
 */
using System;

namespace CalneDor.UIOrchestration.General
{
    internal class ExceptionHandler : IExceptionHandler
    {
        public void ReportException(object sender, Exception exception)
        {
            ExceptionReported?.Invoke(sender, new ExceptionEventArgs(exception));
        }

        public event EventHandler<ExceptionEventArgs>? ExceptionReported;
    }
}
