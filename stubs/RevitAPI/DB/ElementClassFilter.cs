// Stand-in for the Revit API: passes elements of a class (or a class derived from it).
using System;

namespace Autodesk.Revit.DB
{
    public class ElementClassFilter : ElementFilter
    {
        private readonly Type _type;

        public ElementClassFilter(Type type)
        {
            _type = type;
        }

        public override bool PassesElement(Element element) => _type.IsInstanceOfType(element);
    }
}
