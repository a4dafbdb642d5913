using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.InsertElements.InsertElements
{
    /// <summary>
    /// The width and height directions of an MEP curve's section, with the direction along it
    /// (BasisVector) and the connector they were read from, if any.
    /// </summary>
    public class MepCurveWHVectors
    {
        public MepCurveWHVectors()
        {
        }

        /// <summary>
        /// BasisVector is width x height.
        /// </summary>
        public MepCurveWHVectors(XYZ widthVector, XYZ heigthVector)
        {
            WidthVector = widthVector;
            HeigthVector = heigthVector;
            if (widthVector != null && heigthVector != null)
                BasisVector = widthVector.CrossProduct(heigthVector);
        }

        public XYZ WidthVector { get; set; }

        public XYZ HeigthVector { get; set; }

        public XYZ BasisVector { get; set; }

        /// <summary>
        /// A live object of the model: not stored with the data that holds these vectors.
        /// </summary>
        [XmlIgnore]
        public Connector Connector { get; set; }
    }
}
