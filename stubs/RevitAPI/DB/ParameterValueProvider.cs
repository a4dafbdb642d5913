// Stand-in for the Revit API: reads the parameter a filter rule tests (a built-in parameter id).
namespace Autodesk.Revit.DB
{
    public class ParameterValueProvider
    {
        private readonly ElementId _parameterId;

        public ParameterValueProvider(ElementId parameterId)
        {
            _parameterId = parameterId;
        }

        internal Parameter GetParameter(Element element) => element.get_Parameter((BuiltInParameter)_parameterId.IntegerValue);
    }
}
