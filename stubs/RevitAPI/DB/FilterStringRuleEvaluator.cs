// Stand-in for the Revit API: how a string rule compares two strings.
namespace Autodesk.Revit.DB
{
    public abstract class FilterStringRuleEvaluator
    {
        public abstract bool Evaluate(string value, string ruleValue, bool caseSensitive);
    }
}
