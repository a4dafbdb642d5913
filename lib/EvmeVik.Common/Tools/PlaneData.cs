using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.Common.Tools
{
    /// <summary>
    /// Points gathered on numbered planes, for example the outline points on an element's start
    /// plane (0) and end plane (1).
    /// </summary>
    public class PlaneData
    {
        public Dictionary<int, PlanePoints> Items { get; } = new Dictionary<int, PlanePoints>();

        public void AddItem(int index, Plane plane, XYZ point)
        {
            if (!Items.TryGetValue(index, out PlanePoints item))
            {
                item = new PlanePoints(plane);
                Items.Add(index, item);
            }
            item.Points.Add(point);
        }

        /// <summary>
        /// The mean point of each plane's points, in the order of the plane numbers.
        /// </summary>
        public List<XYZ> GetMidlePoints()
        {
            return Items.OrderBy(i => i.Key).Select(i => i.Value.GetMidlePoint()).ToList();
        }
    }
}
