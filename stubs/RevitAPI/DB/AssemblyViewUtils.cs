// Stand-in for the Revit API: views and sheets of an assembly. Each view belongs to its assembly
// (deleted with it) and is cropped to the assembly's box.
using System;

namespace Autodesk.Revit.DB
{
    public static class AssemblyViewUtils
    {
        /// <summary>Elevations look at the named side; section A looks along Y, B along X, the horizontal detail down.</summary>
        public static ViewSection CreateDetailSection(Document document, ElementId assemblyInstanceId, AssemblyDetailViewOrientation viewOrientation)
        {
            XYZ towardsViewer, up = XYZ.BasisZ;
            switch (viewOrientation)
            {
                case AssemblyDetailViewOrientation.ElevationTop:
                case AssemblyDetailViewOrientation.HorizontalDetail: towardsViewer = XYZ.BasisZ; up = XYZ.BasisY; break;
                case AssemblyDetailViewOrientation.ElevationBottom: towardsViewer = XYZ.BasisZ.Negate(); up = XYZ.BasisY; break;
                case AssemblyDetailViewOrientation.ElevationLeft: towardsViewer = XYZ.BasisX.Negate(); break;
                case AssemblyDetailViewOrientation.ElevationRight:
                case AssemblyDetailViewOrientation.DetailSectionB: towardsViewer = XYZ.BasisX; break;
                case AssemblyDetailViewOrientation.ElevationBack: towardsViewer = XYZ.BasisY; break;
                default: towardsViewer = XYZ.BasisY.Negate(); break;
            }
            XYZ right = up.CrossProduct(towardsViewer);
            return document.AddElement(new ViewSection
            {
                ViewType = ViewType.Detail,
                OwnerId = assemblyInstanceId,
                CropBox = Crop(document, assemblyInstanceId, right, up, towardsViewer),
                CropBoxActive = true,
                RightDirection = right,
                UpDirection = up,
                ViewDirection = towardsViewer,
            });
        }

        public static View3D Create3DOrthographic(Document document, ElementId assemblyInstanceId)
        {
            XYZ towardsViewer = new XYZ(-1, 1, 1).Normalize(), right = new XYZ(-1, -1, 0).Normalize();
            XYZ up = towardsViewer.CrossProduct(right);
            return document.AddElement(new View3D
            {
                ViewType = ViewType.ThreeD,
                OwnerId = assemblyInstanceId,
                CropBox = Crop(document, assemblyInstanceId, right, up, towardsViewer),
                ViewDirection = towardsViewer,
                RightDirection = right,
                UpDirection = up,
            });
        }

        /// <summary>
        /// Revit makes a material takeoff here and a part list in the next method; in this stub
        /// both give the same plain schedule, with no categories or fields set.
        /// </summary>
        public static ViewSchedule CreateMaterialTakeoff(Document document, ElementId assemblyInstanceId) =>
            document.AddElement(new ViewSchedule { ViewType = ViewType.Schedule, OwnerId = assemblyInstanceId });

        public static ViewSchedule CreatePartList(Document document, ElementId assemblyInstanceId) =>
            document.AddElement(new ViewSchedule { ViewType = ViewType.Schedule, OwnerId = assemblyInstanceId });

        /// <summary>A schedule of one category of the assembly's members, with the template when isAssigned.</summary>
        public static ViewSchedule CreateSingleCategorySchedule(Document document, ElementId assemblyInstanceId, ElementId scheduleCategoryId, ElementId viewTemplateId, bool isAssigned)
        {
            // When isAssigned is false, this stub drops the template, while Revit still applies it
            // once to the schedule without keeping it assigned.
            var schedule = new ViewSchedule { ViewType = ViewType.Schedule, OwnerId = assemblyInstanceId, ViewTemplateId = isAssigned ? viewTemplateId : ElementId.InvalidElementId };
            schedule.Definition.CategoryId = scheduleCategoryId;
            return document.AddElement(schedule);
        }

        /// <summary>
        /// This stub ignores titleBlockId, so the sheet gets no title block, whereas Revit places
        /// that title block on the new sheet.
        /// </summary>
        public static ViewSheet CreateSheet(Document document, ElementId assemblyInstanceId, ElementId titleBlockId) =>
            document.AddElement(new ViewSheet { ViewType = ViewType.DrawingSheet, OwnerId = assemblyInstanceId });

        /// <summary>The assembly's box in the view's axes (X right, Y up, Z towards the viewer) about its centre.</summary>
        private static BoundingBoxXYZ Crop(Document document, ElementId assemblyInstanceId, XYZ right, XYZ up, XYZ towardsViewer)
        {
            BoundingBoxXYZ box = document.GetElement(assemblyInstanceId)?.get_BoundingBox(null);
            if (box == null) return new BoundingBoxXYZ();
            XYZ half = (box.Max - box.Min) / 2;
            double Along(XYZ axis) => Math.Abs(axis.X) * half.X + Math.Abs(axis.Y) * half.Y + Math.Abs(axis.Z) * half.Z;
            var extent = new XYZ(Along(right), Along(up), Along(towardsViewer));
            Transform axes = Transform.Identity;
            axes.BasisX = right;
            axes.BasisY = up;
            axes.BasisZ = towardsViewer;
            axes.Origin = (box.Min + box.Max) / 2;
            return new BoundingBoxXYZ { Transform = axes, Min = extent.Negate(), Max = extent };
        }
    }
}
