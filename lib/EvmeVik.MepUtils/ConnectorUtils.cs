using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.MepUtils
{
    /// <summary>
    /// Reads the connectors of MEP elements, compares their sizes and sizes elements by them.
    /// </summary>
    public static class ConnectorUtils
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// The element's connectors; an empty list for an element that has none.
        /// </summary>
        public static List<Connector> GetConnectors(this Element element)
        {
            ConnectorManager manager = (element as MEPCurve)?.ConnectorManager ?? (element as FamilyInstance)?.MEPModel?.ConnectorManager;
            return manager == null ? new List<Connector>() : manager.Connectors.Cast<Connector>().ToList();
        }

        /// <summary>
        /// The line from the element's first connector to its second; null unless it has two.
        /// </summary>
        public static Line GetLineBetweenTwoConnector(Element element)
        {
            var connectors = GetConnectors(element);
            if (connectors.Count != 2 || connectors[0].Origin.IsAlmostEqualTo(connectors[1].Origin, Tolerance))
                return null;
            return Line.CreateBound(connectors[0].Origin, connectors[1].Origin);
        }

        /// <summary>
        /// Of all the curves' connectors, the one with the largest cross-section.
        /// </summary>
        public static Connector GetBiggestConnectorForSizeFromMepCurves(List<MEPCurve> mepCurves)
        {
            return mepCurves?.SelectMany(c => GetConnectors(c)).OrderByDescending(Area).FirstOrDefault();
        }

        /// <summary>
        /// True when every connector has the shape and size of the given one.
        /// </summary>
        public static bool AreDimentionsEqualByMepCurveConnector(Connector connector, List<Connector> connectors)
        {
            return connectors.All(c => c.Shape == connector.Shape &&
                (connector.Shape == ConnectorProfileType.Round
                    ? Math.Abs(c.Radius - connector.Radius) < Tolerance
                    : Math.Abs(c.Width - connector.Width) < Tolerance && Math.Abs(c.Height - connector.Height) < Tolerance));
        }

        public static Connector GetConnectorNearest(List<Connector> connectors, XYZ point)
        {
            return connectors?.OrderBy(c => c.Origin.DistanceTo(point)).FirstOrDefault();
        }

        /// <summary>
        /// Gives the element the connector's size: its diameter for a round connector, else its
        /// width and height. False when the element has no such size parameters.
        /// </summary>
        public static bool SetDimentionsByMepCurveConnector(Element element, Connector connector)
        {
            if (element == null || connector == null)
                return false;
            if (connector.Shape == ConnectorProfileType.Round)
                return SetSize(element, BuiltInParameter.RBS_CURVE_DIAMETER_PARAM, connector.Radius * 2);
            bool width = SetSize(element, BuiltInParameter.RBS_CURVE_WIDTH_PARAM, connector.Width);
            bool height = SetSize(element, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, connector.Height);
            return width && height;
        }

        /// <summary>
        /// Sizes the owners of the connectors like the given connector; true when all took it.
        /// </summary>
        public static bool SetDimmensionsByMepCurveConnector(Connector connector, List<Connector> connectors)
        {
            bool all = true;
            foreach (Element owner in connectors.Select(c => c.Owner).Where(o => o != null).GroupBy(o => o.Id).Select(g => g.First()))
                all &= SetDimentionsByMepCurveConnector(owner, connector);
            return all;
        }

        private static double Area(Connector connector)
        {
            return connector.Shape == ConnectorProfileType.Round ? Math.PI * connector.Radius * connector.Radius : connector.Width * connector.Height;
        }

        private static bool SetSize(Element element, BuiltInParameter parameter, double value)
        {
            Parameter p = element.get_Parameter(parameter);
            return p != null && !p.IsReadOnly && p.Set(value);
        }
    }
}
