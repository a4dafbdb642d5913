/*
 * Divides one Revit part along a list of curves on a plane that is normal to the frame and passes
 * through the host origin. The plane is fixed per instance. Each Split call creates a new sketch
 * plane from it, passes the de-duplicated curves to PartUtils.DivideParts with no intersecting
 * references, and regenerates the document so the new sub-parts can be read. If anything throws,
 * Split returns null.
 */
using EvmeVik.Geometry;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Utilities.ErrorLogUtils;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.NRound
{
    public class SinglePartSplitter : IPartSplitter
    {
        private readonly Document _doc;
        private readonly Plane _partPlane;

        public SinglePartSplitter(FramingHost frameHost)
        {
            _doc = frameHost.Document;
            _partPlane = frameHost.Fv.Normal.NewPlane(frameHost.ParentHost.GetHostObjectOrigin());
        }

        public PartMaker Split(Part part, List<SplittingCurve> splitCurves)
        {
            PartMaker maker = null;

            try
            {
                var associatedPartMakerSplitters = new List<ElementId>();
                SketchPlane sk = SketchPlane.Create(_doc, _partPlane);
                maker = PartUtils.DivideParts(_doc,
                                              new List<ElementId> { part.Id },
                                              new List<ElementId>(associatedPartMakerSplitters),
                                              GetDivisionCurves(splitCurves),
                                              sk.Id);

                _doc.RegenerateDocument();

            }
            catch
            {
            }

            return maker;
        }

        /// <summary>
        /// Duplicate curves are removed with CurveComparer, so the same line given twice reaches
        /// DivideParts only once.
        /// </summary>
        private static List<Curve> GetDivisionCurves(List<SplittingCurve> verticalDivisionCurvesBelongingToBounds)
        {
            return verticalDivisionCurvesBelongingToBounds.Select(x => x.SplitCurve).DistinctByExt(x => x, new CurveComparer()).ToList();
        }
    }
}
