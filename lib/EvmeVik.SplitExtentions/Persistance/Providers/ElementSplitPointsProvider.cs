using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using EvmeVik.SplitExtentions.Models;

namespace EvmeVik.SplitExtentions.Persistance.Providers
{
    /// <summary>
    /// Reads parts for splitting and gives the points split lines pass through.
    /// </summary>
    public class ElementSplitPointsProvider
    {
        private readonly Document _document;

        public ElementSplitPointsProvider(Document document)
        {
            _document = document;
        }

        /// <summary>
        /// The part's host object, the direction along it (the host's left to right) and the
        /// inserts hosted by it.
        /// </summary>
        public ElementInfo GetElementInfo(Part part, SplitSettings settings)
        {
            HostObject host = part.GetParentHostObject();
            return new ElementInfo
            {
                Element = part,
                Host = host,
                ProfileCurveDirection = FrameVectorBase.Get((Element)host ?? part).LeftToRight,
                Inserts = host == null ? new List<Element>() : HostUtils.FindElementsHostetByElement(host, _document)
            };
        }

        /// <summary>
        /// A point at each side of each insert that lies within the part along its direction (at
        /// the insert's middle height and depth), in order along the direction, and the side it
        /// stands at: Left where the insert begins, Right where it ends.
        /// </summary>
        public Tuple<List<XYZ>, List<FrameSide>> ProvideAroundInsertsWithSideNames(ElementInfo elementInfo)
        {
            XYZ direction = elementInfo.ProfileCurveDirection.Normalize();
            var partExtent = Extent(elementInfo.Element, direction);
            var sides = new List<Tuple<double, XYZ, FrameSide>>();
            foreach (Element insert in elementInfo.Inserts)
            {
                var extent = Extent(insert, direction);
                if (extent == null)
                    continue;
                XYZ center = extent.Item3;
                double middle = center.DotProduct(direction);
                sides.Add(Tuple.Create(extent.Item1, center + direction * (extent.Item1 - middle), FrameSide.Left));
                sides.Add(Tuple.Create(extent.Item2, center + direction * (extent.Item2 - middle), FrameSide.Right));
            }
            var inside = sides
                .Where(s => partExtent == null || (s.Item1 > partExtent.Item1 + 1e-6 && s.Item1 < partExtent.Item2 - 1e-6))
                .OrderBy(s => s.Item1)
                .ToList();
            return Tuple.Create(inside.Select(s => s.Item2).ToList(), inside.Select(s => s.Item3).ToList());
        }

        /// <summary>
        /// The element's box along the direction: from, to and the box centre; null without a box.
        /// </summary>
        private static Tuple<double, double, XYZ> Extent(Element element, XYZ direction)
        {
            BoundingBoxXYZ box = element?.get_BoundingBox(null);
            if (box == null)
                return null;
            var corners = new List<XYZ>();
            foreach (double x in new[] { box.Min.X, box.Max.X })
            foreach (double y in new[] { box.Min.Y, box.Max.Y })
            foreach (double z in new[] { box.Min.Z, box.Max.Z })
                corners.Add(box.Transform.OfPoint(new XYZ(x, y, z)));
            var along = corners.Select(c => c.DotProduct(direction)).ToList();
            return Tuple.Create(along.Min(), along.Max(), box.Transform.OfPoint((box.Min + box.Max) / 2));
        }
    }
}
