using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using EvmeVik.MepUtils;

namespace EvmeVik.Revit.Extentions.MEP.Common
{
    public static class HangersManager
    {
        /// <summary>
        /// The section of an MEP element: pipes and conduits are round and cable trays rectangular;
        /// other elements (ducts, fittings) have the shape of their first connector. With
        /// fromConnectorsOnly the connectors decide for every element. Invalid for an element
        /// without connectors.
        /// </summary>
        public static ConnectorProfileType GetShape(Element element, bool fromConnectorsOnly = false)
        {
            if (!fromConnectorsOnly)
            {
                if (element is Pipe || element is Conduit)
                    return ConnectorProfileType.Round;
                if (element is CableTray)
                    return ConnectorProfileType.Rectangular;
            }
            List<Connector> connectors = element != null ? ConnectorUtils.GetConnectors(element) : null;
            return connectors == null || connectors.Count == 0 ? ConnectorProfileType.Invalid : connectors[0].Shape;
        }
    }
}
