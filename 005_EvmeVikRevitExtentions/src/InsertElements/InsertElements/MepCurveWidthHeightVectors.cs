using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.MepUtils;

namespace EvmeVik.Revit.Extentions.InsertElements.InsertElements
{
    /// <summary>
    /// Width and height directions of MEP curves, read from their connectors: X of a connector's
    /// coordinate system is the width, Y the height and Z points out along the curve.
    /// </summary>
    public static class MepCurveWidthHeightVectors
    {
        /// <summary>
        /// The vectors of the curve's first connector; null for a curve without connectors.
        /// </summary>
        public static MepCurveWHVectors GetMepCurveWHVectors(MEPCurve mepCurve)
        {
            List<Connector> connectors = mepCurve != null ? ConnectorUtils.GetConnectors(mepCurve) : null;
            return connectors == null || connectors.Count == 0 ? null : FromConnector(connectors[0]);
        }

        /// <summary>
        /// The vectors of the connector at the curve's end, so BasisVector runs from the start of
        /// the curve to its end; null for an element without connectors.
        /// </summary>
        public static MepCurveWHVectors GetMepCurveWHVectorsByPositiveDirection(this Element mepCurve)
        {
            List<Connector> connectors = mepCurve != null ? ConnectorUtils.GetConnectors(mepCurve) : null;
            if (connectors == null || connectors.Count == 0)
                return null;
            Connector connector = connectors[0];
            if (mepCurve.Location is LocationCurve locationCurve)
            {
                XYZ direction = locationCurve.Curve.GetEndPoint(1) - locationCurve.Curve.GetEndPoint(0);
                connector = connectors.OrderByDescending(x => x.CoordinateSystem.BasisZ.DotProduct(direction)).First();
            }
            return FromConnector(connector);
        }

        private static MepCurveWHVectors FromConnector(Connector connector)
        {
            Transform system = connector.CoordinateSystem;
            return new MepCurveWHVectors(system.BasisX, system.BasisY)
            {
                BasisVector = system.BasisZ,
                Connector = connector
            };
        }
    }
}
