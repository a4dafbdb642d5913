// Stand-in for the Revit API: string equality for filter rules.
using System;

namespace Autodesk.Revit.DB
{
    public class FilterStringEquals : FilterStringRuleEvaluator
    {
        public override bool Evaluate(string value, string ruleValue, bool caseSensitive) =>
            string.Equals(value, ruleValue, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
    }
}
