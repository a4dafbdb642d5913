/*
 * Turns beam segment lines into SplittingCurve objects through a PartProfileIntersectorForNRounds
 * built for one part and its frame vectors.
 */
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Repository.Exceptions;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.PartIntersections;
using EvmeVik.WorkshopDrawings.Model;
using Autodesk.Revit.DB;
using System.Collections.Generic;


namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.NRound
{
    public class SplitLinesGenerator
    {
        /// <summary>
        /// Built once in the constructor, so one generator serves a single part.
        /// </summary>
        private PartProfileIntersectorForNRounds _intersector;
        
        public SplitLinesGenerator(Part part, FrameVectorBase fv)
        {
            _intersector = new PartProfileIntersectorForNRounds(part,fv);
        }
        /// <summary>
        /// Each segment line becomes one splitting curve with an empty tag, in input order. If the
        /// intersector throws, the loop stops and the curves made so far are returned.
        /// </summary>
        public List<SplittingCurve> GenerateLengthenIfIntersectsOuterProfile(List<LineBeamAndSegmentUID> beamsWithSplitParameter)
        {
            var splittingingCurves = new List<SplittingCurve>();
            try
            {
                foreach (var lineBeamAndSegmentUid in beamsWithSplitParameter)
                {
                    splittingingCurves.Add(_intersector.GetSplitingCurve(lineBeamAndSegmentUid.SegmentLine, string.Empty));
                }
            }
            catch
            {

            }
            

            return splittingingCurves;
        }

        public List<SplittingCurve> Generate(TwoBoundingPlanes bp, List<SplittingCurve> splittingCurvesWithLengthenedIfIntersectsOuterProfile)
        {
            var result = new List<SplittingCurve>();
            foreach (var splittingCurve in splittingCurvesWithLengthenedIfIntersectsOuterProfile)
            {
                if (bp.IsLineIntersectingBoundsOrIsEqualToBounds(splittingCurve.SplitCurve as Line))
                {
                    result.Add(splittingCurve);

                }
                else
                {
                    result.Add(splittingCurve);
                }
            }

            return result;
        }
    }
}
