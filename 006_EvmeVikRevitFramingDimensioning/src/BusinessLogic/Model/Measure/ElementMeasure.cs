/*
 * Abstract base for measures of one element, possibly from a linked model. It stores the element
 * and an optional list of nested elements, and passes the view axes to the base class. Both are
 * set only in the constructor; NestedElements stays null when none are given.
 */
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure
{
    public abstract class ElementMeasure : ElementMeasureBase
    {
        public ElementMeasure(ElementOrLinkedElement instance, XYZ viewX, XYZ viewY, List<ElementOrLinkedElement> nestedElements = null) : base(viewX, viewY)
        {
            Element = instance;
            NestedElements = nestedElements;
        }

        public ElementOrLinkedElement Element { get; private set; }
        public List<ElementOrLinkedElement> NestedElements { get; private set; }
    }
}
