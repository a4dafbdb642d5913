/*
 * Splits a Revit part recursively along a set of splitting lines, one direction at a time, and
 * then finishes the in-place setup of the top part. SplitNRounds collects the top part's
 * inner-loop curves, lengthens every line slightly and starts Split. Split picks the lines that
 * cross the current part in the preferred direction, or the other direction if there are none, and
 * divides the part through SinglePartSplitter. It then applies the matching gap and division
 * profile and recurses into each resulting sub-part with the full line list. _intersectionChecker
 * and _partInnerLoopsCurves are shared across the recursion, and the checker is rebuilt for each
 * part before its lines are chosen.
 */
using EvmeVik.Geometry;
using EvmeVik.ElementUtils.PartUtilities;
using EvmeVik.GeometryAnalyzer.Analyzers;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Repository.Exceptions;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Logging;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Sheathing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.PartIntersections;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;
using EvmeVik.Revit.FramingExtensions4D.TestReferenceChecks;
using EvmeVik.Revit.SortAndCope.UI.Logging;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.NRound
{
    public class NRoundsPartSpliter
    {
        /// <summary>
        /// Does the actual division of one part per round; it is built in the constructor from the
        /// same framing host.
        /// </summary>
        private readonly IPartSplitter _singlePartSplitter;
        /// <summary>
        /// Rebuilt at the start of every Split call for the part being split, so
        /// GetSplitCurvesForThisRound tests lines against the current part's profile and inner
        /// profiles.
        /// </summary>
        private IIntersectionCheck _intersectionChecker;
        private SplitPartPriorityMode _priorityMode = SplitPartPriorityMode.PrioritizeVertical;
        private Action<List<Part>> _onSplitedPartsCreated;
        private readonly FrameVectorBase _fv;

        private readonly XYZ _starToEndDirection;
        private readonly PartConnectionSettings _startConnectionSettings;
        private readonly PartConnectionSettings _endConnectionSettings;
        private readonly PartJoinInfo _partJoinInfo;
        private SheathingLayout _sheathingLayout;
        /// <summary>
        /// Tag given to the splitting curves made from the part's inner-loop curves.
        /// </summary>
        private readonly string _innerLoopCurveTag = "InnerLoopCurve";

        /// <summary>
        /// Inner-loop curves of the top part, collected by SplitNRounds and added to a round's
        /// lines when there is no division profile for that round's direction. The list is appended
        /// to and never cleared, so repeated calls on one instance keep the earlier curves.
        /// </summary>
        private List<Curve> _partInnerLoopsCurves = new List<Curve>();
        /// <summary>
        /// Preferred direction for each round. It is set to vertical only when the caller asks for
        /// vertical first; otherwise it keeps its default value.
        /// </summary>
        private SplitPartPriorityMode _splitPartPriorityMode;

        public NRoundsPartSpliter(FramingHost frameHost,
                                  PartConnectionSettings startConnectionSettings,
                                  PartConnectionSettings endConnectionSettings,
                                  PartJoinInfo partJoinInfo,
                                  XYZ starToEndDirection,
                                  SheathingLayout sheathingLayout)
        {
            _singlePartSplitter = new SinglePartSplitter(frameHost);
            _fv = frameHost.Fv;
            _startConnectionSettings = startConnectionSettings;
            _endConnectionSettings = endConnectionSettings;
            _partJoinInfo = partJoinInfo;
            _starToEndDirection = starToEndDirection;
            _sheathingLayout = sheathingLayout;
        }

        /// <summary>
        /// Entry point, run once per top-level part. The order matters: inner loops must be
        /// collected before Split reads them, and MostParentPartFinishedSplitting runs only after
        /// the whole recursion has finished.
        /// </summary>
        public void SplitNRounds(Part part, List<SplittingCurve> splitCurves, PartSplitter.SplitPriorityMode splitPriority)
        {
            PartAnalyzer.GetPartProfile(part, _fv, out List<List<Curve>> innerLoopCurves);
            innerLoopCurves.ForEach(partInnerLoop => _partInnerLoopsCurves.AddRange(partInnerLoop));
            if (splitPriority == PartSplitter.SplitPriorityMode.VerticaFirst)
                _splitPartPriorityMode = SplitPartPriorityMode.PrioritizeVertical;

            // Every line is lengthened in place by 0.03 at each end, so the caller's
            // SplittingCurve objects are changed. Later rounds lengthen copies by 1 at each end,
            // starting from this base.
            splitCurves.ForEach(sc => sc.SplitCurve = sc.SplitCurve.LenthenCurve(0.03,0.03));

            Split(part, splitCurves);
            MostParentPartFinishedSplitting(part);
        }


        /// <summary>
        /// Handles one part for one round. If lines of the chosen direction cross the part, it
        /// divides with them, retries with the other direction if no sub-parts came out, and then
        /// recurses into each sub-part. If no such line exists, it divides with the lines found by
        /// IntersectsInOnePoint (plus inner loops) and stops without recursing. Any exception ends
        /// this part's round and is not passed on.
        /// </summary>
        private void Split(Part part, List<SplittingCurve> allSplitCurves)
        {
            try
            {
                _intersectionChecker = new PartProfileWithInnerProfilesIntersector(part, _fv);
                var splitCurvesCrossingPartTotaly = GetSplitCurvesForThisRound(allSplitCurves, _splitPartPriorityMode, out SplitPartPriorityMode appliedPriorityMode);
                if (splitCurvesCrossingPartTotaly.Any())
                {
                    if (!HasProfile(appliedPriorityMode))
                    {
                        // Without a division profile for this direction, the part is also split
                        // along the inner-loop curves, tagged InnerLoopCurve.
                        _partInnerLoopsCurves.ForEach(x => splitCurvesCrossingPartTotaly.Add(new SplittingCurve(x, _innerLoopCurveTag, false, true)));
                    }
                    Lengthen(ref splitCurvesCrossingPartTotaly);
                    var divided = _singlePartSplitter.Split(part, splitCurvesCrossingPartTotaly);
                    PostSplit(divided, appliedPriorityMode);
                    // Sub-parts are read back from the part rather than from the returned maker,
                    // so the check below reflects what Revit created.
                    var subParts = part.GetAllParts();
                    // No sub-parts means this direction's lines did not divide the part. The retry
                    // uses the direction opposite to the preferred one (preferred vertical retries
                    // horizontal), and that selection may itself fall back. Inner-loop curves are
                    // not added on the retry.
                    if (subParts.Count == 0 && splitCurvesCrossingPartTotaly.Count > 0)
                    {
                        splitCurvesCrossingPartTotaly = GetSplitCurvesForThisRound(allSplitCurves, GetOtherPriorityMode(_splitPartPriorityMode), out appliedPriorityMode);
                        if (splitCurvesCrossingPartTotaly.Any())
                        {
                            Lengthen(ref splitCurvesCrossingPartTotaly);
                            divided = _singlePartSplitter.Split(part, splitCurvesCrossingPartTotaly);
                            PostSplit(divided, appliedPriorityMode);
                            subParts = part.GetAllParts();
                        }
                    }


                    // Each sub-part gets the full line list again. The recursion stops for a
                    // sub-part when no line of either direction crosses it.
                    foreach (var subPart in subParts)
                    {
                        Split(subPart, allSplitCurves);
                    }


                    return;
                }

                // Here the round's list is empty and appliedPriorityMode is Invalid, so the
                // checker searches allSplitCurves for lines that meet the part in one point.
                // HasProfile and PostSplit then treat Invalid as horizontal.
                var splittingCurves = (_intersectionChecker as PartProfileWithInnerProfilesIntersector).IntersectsInOnePoint(splitCurvesCrossingPartTotaly, allSplitCurves);
                splitCurvesCrossingPartTotaly.AddRange(splittingCurves);

                if (!HasProfile(appliedPriorityMode))
                {
                    _partInnerLoopsCurves.ForEach(x => splitCurvesCrossingPartTotaly.Add(new SplittingCurve(x, _innerLoopCurveTag, false, true)));
                }

                Lengthen(ref splitCurvesCrossingPartTotaly);

                if (splitCurvesCrossingPartTotaly.Any())
                {
                    var divided = _singlePartSplitter.Split(part, splitCurvesCrossingPartTotaly);
                    PostSplit(divided, appliedPriorityMode);
                    var subParts = part.GetAllParts();
                    if (subParts.Count == 0 && splitCurvesCrossingPartTotaly.Count > 0)
                    {
                        splitCurvesCrossingPartTotaly = GetSplitCurvesForThisRound(allSplitCurves, GetOtherPriorityMode(_splitPartPriorityMode), out appliedPriorityMode);
                        if (splitCurvesCrossingPartTotaly.Any())
                        {
                            Lengthen(ref splitCurvesCrossingPartTotaly);
                            divided = _singlePartSplitter.Split(part, splitCurvesCrossingPartTotaly);
                            PostSplit(divided, appliedPriorityMode);
                            subParts = part.GetAllParts();

                        }

                    }
                }
            }
            catch
            {

            }
           

        }

        /// <summary>
        /// Replaces each non-inner entry with a new SplittingCurve built from it and lengthens that
        /// copy by 1 at each end. The objects in allSplitCurves keep their 0.03-lengthened curves,
        /// so the lengthening does not build up over rounds. Inner splitting curves keep their
        /// exact length.
        /// </summary>
        private void Lengthen(ref List<SplittingCurve> splitCurvesCrossingPartTotaly)
        {
            for (int i = 0; i < splitCurvesCrossingPartTotaly.Count; i++)
            {
                if (!splitCurvesCrossingPartTotaly[i].IsInnerSplittingCurve)
                {
                    splitCurvesCrossingPartTotaly[i] = new SplittingCurve(splitCurvesCrossingPartTotaly[i]);
                    splitCurvesCrossingPartTotaly[i].SplitCurve = splitCurvesCrossingPartTotaly[i].SplitCurve.LenthenCurve(1, 1);
                }
            }
        }

        private SplitPartPriorityMode GetOtherPriorityMode(SplitPartPriorityMode splitPartPriorityMode)
        {
            if (splitPartPriorityMode == SplitPartPriorityMode.PrioritizeVertical)
                return SplitPartPriorityMode.PrioritizeHorizontal;

            return SplitPartPriorityMode.PrioritizeVertical;
        }

        /// <summary>
        /// Keeps the lines the checker reports as intersecting the current part, then takes those
        /// in the requested direction; if there are none, it takes the other direction and reports
        /// it in appliedPriorityMode. Example: vertical is requested but only horizontal lines
        /// cross, so the horizontal lines are returned with appliedPriorityMode set to horizontal.
        /// If neither direction has a line, the empty list is returned with Invalid.
        /// </summary>
        private List<SplittingCurve> GetSplitCurvesForThisRound(List<SplittingCurve> splitCurves, SplitPartPriorityMode priorityMode, out SplitPartPriorityMode appliedPriorityMode)
        {
            var splitCurvesForThisRound = splitCurves.FindAll(splitCurve => _intersectionChecker.Intersects(splitCurve.SplitCurve as Line));
            appliedPriorityMode = priorityMode;
            var splitCurvesByPriority = GetSplitCurvesByPriority(priorityMode, splitCurvesForThisRound);
            if (!splitCurvesByPriority.Any())
            {
                if (priorityMode == SplitPartPriorityMode.PrioritizeHorizontal)
                {
                    appliedPriorityMode = SplitPartPriorityMode.PrioritizeVertical;
                    splitCurvesByPriority = GetSplitCurvesByPriority(SplitPartPriorityMode.PrioritizeVertical, splitCurvesForThisRound);
                }
                else
                {
                    appliedPriorityMode = SplitPartPriorityMode.PrioritizeHorizontal;
                    splitCurvesByPriority = GetSplitCurvesByPriority(SplitPartPriorityMode.PrioritizeHorizontal, splitCurvesForThisRound);
                }
            }

            if (!splitCurvesByPriority.Any())
            {
                appliedPriorityMode = SplitPartPriorityMode.Invalid;
            }

            return splitCurvesByPriority;
        }

        /// <summary>
        /// Horizontal means parallel to the frame's left-to-right vector in either sense; every
        /// other line, slanted ones included, counts as vertical.
        /// </summary>
        private List<SplittingCurve> GetSplitCurvesByPriority(SplitPartPriorityMode priorityMode, List<SplittingCurve> splitCurvesForThisRound)
        {
            if (priorityMode == SplitPartPriorityMode.PrioritizeHorizontal)
                splitCurvesForThisRound = splitCurvesForThisRound.FindAll(x => _fv.LeftToRight.IsVectorsEqualAnySide(x.SplitCurve.GetVectorOfCurve()));
            else
                splitCurvesForThisRound = splitCurvesForThisRound.FindAll(x => !_fv.LeftToRight.IsVectorsEqualAnySide(x.SplitCurve.GetVectorOfCurve()));

            return splitCurvesForThisRound;
        }

        /// <summary>
        /// Run on the top part after the recursion. It hands the in-place setup of the split part
        /// to PartSplitter with the stored direction, connection and join settings.
        /// </summary>
        public void MostParentPartFinishedSplitting(Part part)
        {
            PartSplitter.SetBuildInPlaceForSplitterPart(part, _starToEndDirection, _startConnectionSettings, _endConnectionSettings, _partJoinInfo);
        }

        /// <summary>
        /// Applies the vertical gap and division profile to the part's own maker when any sub-part
        /// has splits, then to the maker of each such sub-part. Each maker is looked up again
        /// through PartUtils.GetAssociatedPartMaker, replacing the value read from PartMaker, and
        /// null makers are skipped.
        /// </summary>
        private void SetGapsAndSplitProfiles(Part part)
        {
            try
            {
                var allPartsHavingSplits = part.GetAllPartsHavingSplits();
                if (allPartsHavingSplits.Any())
                {
                    var partMaker = part.PartMaker;
                    partMaker = PartUtils.GetAssociatedPartMaker(part.Document, part.Id);
                    if (partMaker != null)
                    {
                        PartSplittingUtils.SetVerticalGapAndDivisionProfile(partMaker, _sheathingLayout);
                    }
                }


                foreach (var subPart in allPartsHavingSplits)
                {
                    var partMaker = subPart.PartMaker;
                    partMaker = PartUtils.GetAssociatedPartMaker(part.Document, subPart.Id);
                    if (partMaker != null)
                    {
                        PartSplittingUtils.SetVerticalGapAndDivisionProfile(partMaker, _sheathingLayout);
                    }
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Any mode other than vertical, Invalid included, gets the horizontal gap and division
        /// profile.
        /// </summary>
        public void PostSplit(PartMaker dividedPartMaker, SplitPartPriorityMode appliedPriorityMode)
        {
            if (appliedPriorityMode == SplitPartPriorityMode.PrioritizeVertical)
            {
                PartSplittingUtils.SetVerticalGapAndDivisionProfile(dividedPartMaker, _sheathingLayout);
                return;
            }
            PartSplittingUtils.SetHorizontalGapAndDivisionProfile(dividedPartMaker, _sheathingLayout);
        }

        /// <summary>
        /// True when the sheathing layout has a division symbol with a valid id for the round's
        /// direction; Invalid is checked against the horizontal symbol.
        /// </summary>
        public bool HasProfile(SplitPartPriorityMode appliedPriorityMode)
        {
            if (appliedPriorityMode == SplitPartPriorityMode.PrioritizeVertical)
            {
                var verticalDivisionSymbol = _sheathingLayout.GetVerticalDivisionSymbol();
                return verticalDivisionSymbol != null && verticalDivisionSymbol.Id != ElementId.InvalidElementId;
            }

            var horizontalDivisionSymbol = _sheathingLayout.GetHorizontalDivisionSymbol();
            return horizontalDivisionSymbol != null && horizontalDivisionSymbol.Id != ElementId.InvalidElementId;
        }

    }
}
