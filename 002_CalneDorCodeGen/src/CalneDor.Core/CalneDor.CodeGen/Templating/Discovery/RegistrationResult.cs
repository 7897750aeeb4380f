/*
 * Tallies the outcome of a registration run: how many items were added, how many were updated, and
 * the messages for those that failed. Merge folds another run's tallies into this one.
 */
using System.Collections.Generic;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class RegistrationResult
    {
        public int NumberOfAdditions { get; private set; } = 0;

        public int NumberOfUpdates { get; private set; } = 0;

        private List<string> _failureMessages = new List<string>();

        /// <summary>
        /// Hands out the backing list itself, so a reference taken earlier also shows failures
        /// recorded later.
        /// </summary>
        public IReadOnlyList<string> FailureMessages => _failureMessages;

        public void RecordSuccessfulAddition()
        {
            NumberOfAdditions++;
        }

        public void RecordSuccessfulUpdate()
        {
            NumberOfUpdates++;
        }

        public void RecordFailure(string failureMessage)
        {
            _failureMessages.Add(failureMessage);
        }

        public void RecordFailures(IReadOnlyList<string> failureMessages)
        {
            _failureMessages.AddRange(failureMessages);
        }

        /// <summary>
        /// Sums both counters and appends the other result's messages after this one's, leaving the
        /// other result unmodified.
        /// </summary>
        internal void Merge(RegistrationResult registrationResult)
        {
            NumberOfAdditions += registrationResult.NumberOfAdditions;
            NumberOfUpdates += registrationResult.NumberOfUpdates;
            _failureMessages.AddRange(registrationResult.FailureMessages);
        }
    }
}
