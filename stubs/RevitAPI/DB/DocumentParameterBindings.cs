// Stand-in for the Revit API: the document's project parameter bindings.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private BindingMap _parameterBindings;

        public BindingMap ParameterBindings => _parameterBindings ?? (_parameterBindings = new BindingMap(this));
    }
}
