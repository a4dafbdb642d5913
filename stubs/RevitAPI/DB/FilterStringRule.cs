// Stand-in for the Revit API: compares a string parameter with a value.
namespace Autodesk.Revit.DB
{
    public class FilterStringRule : FilterRule
    {
        private readonly ParameterValueProvider _valueProvider;
        private readonly FilterStringRuleEvaluator _evaluator;
        private readonly string _ruleString;
        private readonly bool _caseSensitive;

        public FilterStringRule(ParameterValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
        {
            _valueProvider = valueProvider;
            _evaluator = evaluator;
            _ruleString = ruleString;
            _caseSensitive = caseSensitive;
        }

        /// <summary>An element without the parameter does not pass.</summary>
        public override bool ElementPasses(Element element)
        {
            string value = _valueProvider.GetParameter(element)?.AsString();
            return value != null && _evaluator.Evaluate(value, _ruleString, _caseSensitive);
        }
    }
}
