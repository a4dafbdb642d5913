using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.GeometryAnalyzer.Providers.FrameVectorsProviders
{
    /// <summary>
    /// A wall faces its exterior with its location line left to right and Z up; any other host
    /// faces up with X left to right and Y bottom to top. Null for no element.
    /// </summary>
    public class HostObjectFrameVectorsProvider : IValueProvider<Element, FrameVectorBase>
    {
        public FrameVectorBase Provide(Element item)
        {
            if (item == null)
                return null;
            if (item is Wall wall && wall.Orientation != null)
                return FrameVectorBase.Create(wall.Orientation, XYZ.BasisZ.CrossProduct(wall.Orientation), XYZ.BasisZ);
            return FrameVectorBase.Create(XYZ.BasisZ, XYZ.BasisX, XYZ.BasisY);
        }
    }
}
