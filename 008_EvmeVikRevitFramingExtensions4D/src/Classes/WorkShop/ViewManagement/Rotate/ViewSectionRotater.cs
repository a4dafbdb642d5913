using System;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Rotate
{
    /// <summary>
    /// Turns section views through their viewer (the marker standing for them in other views).
    /// </summary>
    public class ViewSectionRotater
    {
        /// <summary>
        /// Turns the viewer half a turn about the view's up direction through the crop box
        /// centre, so the section looks the other way; nothing when the view has no viewer.
        /// </summary>
        public void FlipSectionViewer180(View view)
        {
            var viewer = view.GetViewer();
            if (viewer == null)
                return;
            var box = view.CropBox;
            var centre = (box.Transform.OfPoint(box.Min) + box.Transform.OfPoint(box.Max)) / 2;
            ElementTransformUtils.RotateElement(view.Document, viewer.Id, Line.CreateBound(centre, centre + view.UpDirection), Math.PI);
        }
    }
}
