/*
 * Turns a part's split settings into splitting lines. Split points come from
 * ElementSplitPointsProvider and DivideProvider, or, around inserts, together with the opening
 * side of each point, and are projected onto a front plane through the given origin. Each point
 * becomes either a line between two bounding planes or a copy of a template line moved along the
 * profile direction. FillPlanes must run before points are read, because the projection is skipped
 * while _frontPlane is null. Errors are logged and the lines made so far are returned.
 */
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.FramingExtensions4D.Classes.Logging;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.SplitExtentions;
using EvmeVik.SplitExtentions.Enums;
using EvmeVik.SplitExtentions.Models;
using EvmeVik.SplitExtentions.Persistance.Providers;
using EvmeVik.Utilities.ErrorLogUtils;
using EvmeVik.WorkshopDrawings.Model;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.SmartWalls
{
    public class SmartWallsIntegration
    {
        private readonly Document _doc;
        /// <summary>
        /// Plane normal to the part's frame through the origin passed to the split methods; it is
        /// reset on every split call.
        /// </summary>
        private Plane _frontPlane;

        public SplitSettings Settings { get; }
        /// <summary>
        /// Only the settings and the document are stored; the part and origin are passed again to
        /// each split method.
        /// </summary>
        public SmartWallsIntegration(SplitSettings settings, Document doc, Part part = null, XYZ partOrigin = null)
        {
            Settings = settings;
            _doc = doc;
        }

        public List<SplittingCurve> SplitBySmartWallsSettingsByPriorityMode(Part part, XYZ partOrigin, TwoBoundingPlanes bp)
        {
            return SplitBySmartWallsSettings(part, partOrigin, bp);
        }
        /// <summary>
        /// Each split point gives the line between the two bounding planes through it; points for
        /// which bp returns null give no line.
        /// </summary>
        public List<SplittingCurve> SplitBySmartWallsSettings(Part part, XYZ partOrigin, TwoBoundingPlanes bp)
        {
            FillPlanes(part, partOrigin);

            List<SplittingCurve> result = new List<SplittingCurve>();
            try
            {
                if (IsSplitSettingsEnabled())
                {
                    var allSplitPoints = GetSplitPoints(part, out _);
                    foreach (var point in allSplitPoints)
                    {
                        var line = bp.GetLineBetweenBounds(point);

                        if (line != null)
                        {
                            result.Add(new SplittingCurve(line));
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ErrorLogger.LogError(ex);
            }

            return result;
        }
        /// <summary>
        /// The template line is shifted, not rebuilt: for each point, the signed distance from the
        /// template's start point along the profile direction becomes a translation. Example: start
        /// at x=0, direction +X and a point at x=5 move the line by 5. An opening-side point with
        /// LeftOffset 0.1 moves it by 4.9, and a right-side one with RightOffset 0.1 moves it by
        /// 5.1.
        /// </summary>
        public List<SplittingCurve> SplitBySmartWallsSettings(Part part, XYZ partOrigin, Curve splitLineOnPartStartAsZero, bool tryAddNotFramingOnOpeningSideSplitLine, SheathingOpeningOffset additionalOpeningOffset)
        {

            List<SplittingCurve> result = new List<SplittingCurve>();
            
            try
            {
                FillPlanes(part, partOrigin);
                
                // Runs when the split tab is on with a spacing type chosen, or when the tab is off
                // but the caller asks for the opening-side line and the spacing type is
                // AroundInserts.
                if (IsSplitSettingsEnabled() || (!IsSplitSettingsEnabled() & tryAddNotFramingOnOpeningSideSplitLine && Settings?.SplitSpacingTypeOption.Value == SpacingType.AroundInserts))
                {
                    var startPoint = splitLineOnPartStartAsZero.GetEndPoint(0);
                    List<XYZ> splitPoints;
                    List<FrameSide> openingSides = new List<FrameSide>();
                    XYZ direction;
                    // Opening sides are filled only on this path. With an offset given but a
                    // different spacing type, the list stays empty and no side offset is applied.
                    if (additionalOpeningOffset != null && Settings?.SplitSpacingTypeOption.Value == SpacingType.AroundInserts)
                    {
                        (splitPoints, openingSides) = GetSplitPointsWithSideNames(part, out ElementInfo el);
                        direction = el.ProfileCurveDirection;

                    }
                    else
                    {
                        splitPoints = GetSplitPoints(part, out ElementInfo el);
                        direction = el.ProfileCurveDirection;
                    }
                    
                    foreach (var point in splitPoints)
                    {
                        var length = startPoint.GetDistanceInVerctorWithSign(point, direction);


                        if (additionalOpeningOffset != null && openingSides.Count > 0)
                        {
                            
                            // openingSides is read at the point's position, so it is used as a
                            // list parallel to splitPoints. Any side other than Left takes the
                            // right offset.
                            if (openingSides[splitPoints.IndexOf(point)] == FrameSide.Left)
                                length -= additionalOpeningOffset.Offset.LeftOffset;
                            else
                                length += additionalOpeningOffset.Offset.RightOffset;
                        }
                        

                        var line = splitLineOnPartStartAsZero.CreateTransformed(Transform.CreateTranslation(direction * length));

                        // Lines made with AroundInserts spacing carry a tag marking them as
                        // opening-side splits from these settings; all other lines get a null tag.
                        result.Add(new SplittingCurve(line, Settings?.SplitSpacingTypeOption.Value == SpacingType.AroundInserts? "SplitOnOpeningSideAddedFromSmartWalls" : null));
                        
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }

            return result;
        }

        /// <summary>
        /// ElementInfo is returned too because its ProfileCurveDirection sets the shift direction.
        /// Each point is projected onto the front plane.
        /// </summary>
        private List<XYZ> GetSplitPoints(Part part, out ElementInfo elementInfo)
        {
            var provider = new ElementSplitPointsProvider(_doc);
            elementInfo = provider.GetElementInfo(part, Settings);
            return new DivideProvider(new UIDocument(_doc)).GetSplitPoints(elementInfo, new UIDocument(_doc), Settings.SplitSpacingTypeOption.Value, null, Settings).Select(PushSplitPointOnPartFrontPlane).ToList();

        }

        /// <summary>
        /// Uses the same element info, but the points and opening sides come from
        /// ProvideAroundInsertsWithSideNames. Only the points are projected; the sides list is
        /// passed on as it is.
        /// </summary>
        private (List<XYZ> splitPoints, List<FrameSide> openingSides) GetSplitPointsWithSideNames(Part part, out ElementInfo elementInfo)
        {
            var provider = new ElementSplitPointsProvider(_doc);
            elementInfo = provider.GetElementInfo(part, Settings);

            var aroundInsertsWithSideNames = provider.ProvideAroundInsertsWithSideNames(elementInfo);
            return (aroundInsertsWithSideNames.Item1.Select(PushSplitPointOnPartFrontPlane).ToList() , aroundInsertsWithSideNames.Item2);
        }

        /// <summary>
        /// Null settings count as disabled; the tab must be on and a spacing type chosen.
        /// </summary>
        private bool IsSplitSettingsEnabled()
        {
            return (Settings?.IsSplitTabEnabled ?? false) && Settings?.SplitSpacingTypeOption.Value != null;
        }

        private void FillPlanes(Part part, XYZ origin)
        {
            _frontPlane = Plane.CreateByNormalAndOrigin(FrameVectorBase.Get(part).Normal, origin);
        }

        /// <summary>
        /// Returns the point unchanged while no front plane is set.
        /// </summary>
        private XYZ PushSplitPointOnPartFrontPlane(XYZ point)
        {
            XYZ result = point;
            if (_frontPlane != null)
            {
                result = ProjectionUtils.PointProjectionOnPlane(_frontPlane, point);
            }

            return result;
        }
        /// <summary>
        /// Framing-part dimensions drive divisions unless the split tab is enabled, and null
        /// settings leave them enabled.
        /// </summary>
        public bool IsGenerateDivisionsByFramingPartDimensionsEnabled()
        {
            if (Settings?.IsSplitTabEnabled ?? false)
            {
                return false;
            }

            return true;
        }
        public bool IsGenerateDivisionsBySplitParameterByPriorityEnabled()
        {

            return true;
        }
    }
}
