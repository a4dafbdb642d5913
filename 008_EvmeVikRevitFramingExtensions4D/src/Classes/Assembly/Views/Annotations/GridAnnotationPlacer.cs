using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Annotations
{
    /// <summary>
    /// Leaves in a host's workshop views only the grids that run through the host (in plan); the
    /// other grids of the model are hidden there.
    /// </summary>
    public class GridAnnotationPlacer
    {
        public void PlaceGridAnnotations(FramingHost host, List<View> views, AssemblyViewConfig config)
        {
            var box = host.DirectFrameHost.get_BoundingBox(null);
            if (box == null)
                return;
            var corners = new[] { box.Min, new XYZ(box.Min.X, box.Max.Y, 0), box.Max, new XYZ(box.Max.X, box.Min.Y, 0) };
            var gridsOff = new FilteredElementCollector(host.Document).OfCategory(BuiltInCategory.OST_Grids).WhereElementIsNotElementType().ToElements()
                .Where(g => g.Location is LocationCurve lc && !Crosses(lc.Curve, corners)).Select(g => g.Id).ToList();
            if (!gridsOff.Any())
                return;
            foreach (var view in views.Where(v => config.GetViewParameters(v) != null))
                view.HideElements(gridsOff);
        }

        /// <summary>
        /// True when the grid's line, drawn on, passes between the corners of the plan box.
        /// </summary>
        private static bool Crosses(Curve grid, XYZ[] corners)
        {
            XYZ start = grid.GetEndPoint(0), end = grid.GetEndPoint(1);
            var across = new XYZ(-(end.Y - start.Y), end.X - start.X, 0);
            var sides = corners.Select(c => (c.X - start.X) * across.X + (c.Y - start.Y) * across.Y).ToList();
            return sides.Min() <= 0 && sides.Max() >= 0;
        }
    }
}
