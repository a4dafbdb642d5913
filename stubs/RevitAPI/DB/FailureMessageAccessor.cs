// Stand-in for the Revit API: one failure posted in a transaction.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FailureMessageAccessor
    {
        private readonly FailureDefinitionId _definitionId;
        private readonly FailureSeverity _severity;

        private readonly string _description;
        private readonly ICollection<ElementId> _failingElementIds;

        internal FailureMessageAccessor(FailureDefinitionId definitionId, FailureSeverity severity, string description, ICollection<ElementId> failingElementIds)
        {
            _definitionId = definitionId;
            _severity = severity;
            _description = description;
            _failingElementIds = failingElementIds;
        }

        public string GetDescriptionText() => _description;

        public ICollection<ElementId> GetFailingElementIds() => _failingElementIds;

        public FailureDefinitionId GetFailureDefinitionId() => _definitionId;

        public FailureSeverity GetSeverity() => _severity;
    }
}
