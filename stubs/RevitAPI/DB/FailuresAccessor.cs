// Stand-in for the Revit API: the failures of a transaction, as a preprocessor sees and resolves them.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FailuresAccessor
    {
        private readonly List<FailureMessageAccessor> _messages;
        private readonly Dictionary<FailureMessageAccessor, List<FailureResolutionType>> _attempted =
            new Dictionary<FailureMessageAccessor, List<FailureResolutionType>>();

        internal FailuresAccessor(IEnumerable<FailureMessageAccessor> messages)
        {
            _messages = new List<FailureMessageAccessor>(messages);
        }

        public IList<FailureMessageAccessor> GetFailureMessages() => _messages.ToArray();

        public IList<FailureResolutionType> GetAttemptedResolutionTypes(FailureMessageAccessor failure) =>
            _attempted.TryGetValue(failure, out var attempted) ? attempted : new List<FailureResolutionType>();

        public void DeleteWarning(FailureMessageAccessor failure) => _messages.Remove(failure);

        /// <summary>
        /// This stub records Default as the attempted resolution and drops the message at once;
        /// Revit uses the failure's current resolution type.
        /// </summary>
        public void ResolveFailure(FailureMessageAccessor failure)
        {
            if (!_attempted.ContainsKey(failure)) _attempted[failure] = new List<FailureResolutionType>();
            _attempted[failure].Add(FailureResolutionType.Default);
            _messages.Remove(failure);
        }
    }
}
