using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base
{
    /// <summary>
    /// Something measured in a view, seen along the view's right and up directions.
    /// </summary>
    public abstract class ElementMeasureBase
    {
        protected ElementMeasureBase(XYZ viewX, XYZ viewY)
        {
            RightDirection = viewX;
            UpDirection = viewY;
        }

        public XYZ RightDirection { get; }

        public XYZ UpDirection { get; }
    }
}
