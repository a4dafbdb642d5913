using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.MepUtils;

namespace EvmeVik.Revit.CutOpeningPro.DampersUtils
{
    /// <summary>
    /// Damper types of a document and the ducts a placed damper sits between.
    /// </summary>
    public static class DamperUtils
    {
        /// <summary>The duct accessory types of the document.</summary>
        public static List<Element> GetDamperElementTypes(Document doc)
        {
            return doc.GetFamilySymbolsOfCategory(BuiltInCategory.OST_DuctAccessory);
        }

        /// <summary>
        /// The damper types by the duct section they fit: a type with a diameter is round, one
        /// with a width rectangular; a type with neither is left out.
        /// </summary>
        public static Dictionary<ConnectorProfileType, List<Element>> GroupDampersByShape(List<Element> damperTypes)
        {
            return (damperTypes ?? new List<Element>())
                .Select(x => new { Type = x, Shape = GetShape(x) })
                .Where(x => x.Shape != ConnectorProfileType.Invalid)
                .GroupBy(x => x.Shape)
                .ToDictionary(x => x.Key, x => x.Select(y => y.Type).ToList());
        }

        private static ConnectorProfileType GetShape(Element damperType)
        {
            if (damperType.get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM) != null)
            {
                return ConnectorProfileType.Round;
            }
            if (damperType.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM) != null)
            {
                return ConnectorProfileType.Rectangular;
            }
            return ConnectorProfileType.Invalid;
        }

        /// <summary>
        /// The MEP curves reached from each connector of an element with exactly two connectors,
        /// passing over fittings between; empty for any other element.
        /// </summary>
        public static List<MEPCurve> GetStartAndEndMepCurvesForElementWith2Connectors(Element element)
        {
            List<Connector> connectors = element == null ? null : ConnectorUtils.GetConnectors(element);
            if (connectors == null || connectors.Count != 2)
            {
                return new List<MEPCurve>();
            }
            return connectors
                .Select(x => GetMepCurveAndIntermediateFittingForConnector(x).OfType<MEPCurve>().FirstOrDefault())
                .Where(x => x != null)
                .ToList();
        }

        /// <summary>
        /// From the connector, the fittings passed in turn and the MEP curve reached at last; the
        /// fittings alone when no curve is reached.
        /// </summary>
        public static List<Element> GetMepCurveAndIntermediateFittingForConnector(Connector connector)
        {
            var chain = new List<Element>();
            var visited = new HashSet<int>();
            if (connector?.Owner != null)
            {
                visited.Add(connector.Owner.Id.IntegerValue);
            }
            Connector current = connector;
            while (current != null)
            {
                Connector next = current.AllRefs.Cast<Connector>().FirstOrDefault(x => x.Owner != null && !visited.Contains(x.Owner.Id.IntegerValue));
                if (next == null)
                {
                    break;
                }
                Element owner = next.Owner;
                visited.Add(owner.Id.IntegerValue);
                chain.Add(owner);
                if (owner is MEPCurve)
                {
                    break;
                }
                // Through a fitting: go on from its other connector.
                current = ConnectorUtils.GetConnectors(owner).FirstOrDefault(x => x.Id != next.Id);
            }
            return chain;
        }
    }
}
