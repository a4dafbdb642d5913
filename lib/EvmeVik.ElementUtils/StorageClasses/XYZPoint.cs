using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils.StorageClasses
{
    /// <summary>
    /// A point (or vector) kept as three numbers, so it can be stored in XML.
    /// </summary>
    public class XYZPoint
    {
        public XYZPoint()
        {
        }

        public XYZPoint(XYZ point)
        {
            if (point != null)
            {
                X = point.X;
                Y = point.Y;
                Z = point.Z;
            }
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        [XmlIgnore]
        public XYZ XYZ => GetXYZ();

        public XYZ GetXYZ()
        {
            return new XYZ(X, Y, Z);
        }
    }
}
