/*
 * Merges groups of nearby openings into one opening each, and splits such merged openings back
 * into their members. JoinOpeningsByOffset clusters the pairs with GroupElementsForJoinByOffset
 * and sends each cluster of two or more to one of two builders. JoinWindowDoorOpenings handles
 * clusters made only of doors and windows; JoinOpenings handles the rest. Both builders turn
 * members into corner points, fit a rectangle around them, delete the originals and place a new
 * instance whose sub-pairs keep the members. The unjoin methods delete that instance and re-insert
 * the sub-pairs. Grouping reads OpeningOutlineForJoin, which CalculateElementPairOutlineForJoinery
 * fills, so that must run first.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.Extentions.ExplodeWall;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Utilities;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.OpeningUtils
{
    /// <summary>
    /// Holds no state of its own: every member is static and works only on the pairs, points and
    /// document manager passed in, so callers decide transaction scope and call order.
    /// </summary>
    public class JoineryUtils
    {
        #region Openings Joinery Methods

        /// <summary>
        ///     Объединяет переданные пары отверстий по поставленному смещению
        /// </summary>
        /// <param name="groupPairs">Пары отверстий на объединение</param>
        /// <param name="offset">Смещение в футах</param>
        /// <returns></returns>
        public static bool JoinOpeningsByOffset(CoBimCoreManager cutDocumentManager, List<ElementPair> groupPairs, double offset, ref List<ElementPair> createdOpenings, JoineryType joineryType = JoineryType.Auto)
        {
            // Becomes true once at least one group has produced a new opening; later failures in
            // the loop do not reset it.
            bool joined = false;
            // A null manager or an empty pair list returns false without touching the document or
            // createdOpenings.
            if (cutDocumentManager != null && !CollectionUtils.IsNullOrEmptyIList(groupPairs))
            {
                try
                {
                    // Groups are computed once from the incoming list before any join runs, so
                    // pairs created or changed inside the loop are not regrouped in this call.
                    List<List<ElementPair>> listedPairsByIntersections = GroupElementsForJoinByOffset(groupPairs, offset);
                    if (listedPairsByIntersections != null && listedPairsByIntersections.Count > 0)
                    {
                        foreach (var currGroup in listedPairsByIntersections)
                        {
                            // Grouping yields either an empty list, for a seed that met no other
                            // pair, or a list of two or more pairs, so this check drops seeds that
                            // stayed alone.
                            if (currGroup != null && currGroup.Count > 1)
                            {
                                ElementPair newOpening = null;
                                // The door/window builder is used only when every member's element
                                // is in the Doors or Windows category; a member with a null
                                // element or category fails the test, and the whole group then
                                // goes through the generic builder.
                                if (currGroup.All(x => x.oElement?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Doors
                                   || x.oElement?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Windows))
                                {
                                    newOpening = JoinWindowDoorOpenings(cutDocumentManager, currGroup);
                                }
                                else
                                {
                                    newOpening = JoinOpenings(cutDocumentManager, currGroup);
                                }

                                if (newOpening != null)
                                {
                                    // The caller's list is created lazily, so it stays null when
                                    // the caller passed null and nothing was joined.
                                    if (createdOpenings == null)
                                    {
                                        createdOpenings = new List<ElementPair>();
                                    }
                    
                                    // The new pair is handed to the analyzer with groupPairs by
                                    // reference, so that list may be changed here; the loop still
                                    // walks the groups computed before it started.
                                    ModelDataAnalyzerOld.UpdateElementPairEntries(new List<ElementPair>() { newOpening }, ref groupPairs);
                                    createdOpenings.Add(newOpening);
                                    joined = true;
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // An exception anywhere in the loop is swallowed and ends the remaining joins, but
            // groups already joined stay in createdOpenings and the result stays true.
            return joined;
        }

        /// <summary>
        /// Runs the same grouping as JoinOpeningsByOffset without touching the document, so it
        /// answers whether a join would find anything; it returns true at the first group of two or
        /// more.
        /// </summary>
        public static bool CheckIfJoinAvailable(List<ElementPair> groupPairs, double offset)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(groupPairs))
            {
                try
                {
                    List<List<ElementPair>> listedPairsByIntersections = GroupElementsForJoinByOffset(groupPairs, offset);
                    if (listedPairsByIntersections != null && listedPairsByIntersections.Count > 0)
                    {
                        foreach (var currGroup in listedPairsByIntersections)
                        {
                            if (currGroup != null && currGroup.Count > 1)
                            {
                                return true;
                            }
                        }
                    }
                }
                catch { }
            }

            // Also reached for null or empty input and when grouping throws, so false means either
            // nothing to join or the check failed.
            return false;
        }

        /// <summary>
        ///     Разделяет пары отверстий по смещению
        /// </summary>
        /// <param name="groupPairs">Пары отверстий на разделение</param>
        /// <param name="offset">Смещение в футах</param>
        /// <returns></returns>
        public static List<List<ElementPair>> GroupElementsForJoinByOffset(List<ElementPair> groupPairs, double offset)
        {
            // This is a greedy grouping. Starting from the last unused pair, each earlier pair
            // joins the current group when it overlaps the seed, or, once the group has members,
            // when it overlaps any member by its join outline within the offset. Pairs already in
            // a group are not used again, neither as seeds nor as candidates, so each pair is in
            // one group at most.
            List<ElementPair> addedFoundElems = new List<ElementPair>();
            // Each new seed appends one list to both of these, and every add goes to both, so the
            // last list of each is always the group being built and the two stay equal.
            List<List<ElementPair>> foundIntersected = new List<List<ElementPair>>();
            List<List<ElementPair>> grouedPairsByInterections = new List<List<ElementPair>>();

            // Seeds are taken from the end backwards and candidates only from lower indices. With
            // pairs A, B, C at indices 0, 1, 2, C seeds first and tests B, then A; B and A are
            // then already used or become seeds with fewer candidates, and index 0 always gets an
            // empty candidate range.
            for (int i = groupPairs.Count - 1; i >= 0; i--)
            {
                // Membership is tested with IsEqual rather than by reference, so two distinct pair
                // objects that compare equal are treated as one and only the first is grouped.
                if (!addedFoundElems.Any(x => x.IsEqual(groupPairs[i])))
                {
                    // The seed is marked used at once, even if it finds no partner, so it cannot
                    // seed again.
                    addedFoundElems.Add(groupPairs[i]);
                    foundIntersected.Add(new List<ElementPair>());
                    grouedPairsByInterections.Add(new List<ElementPair>());
                    var firstPair = groupPairs[i];

                    // Candidates are scanned in descending index order and are not retried, so the
                    // result depends on order. With seed A, candidates C then B, and A touching
                    // only B while B touches C, C is rejected before B joins and then stays out of
                    // the group.
                    for (int j = i - 1; j >= 0; j--)
                    {
                        var secondTuple = groupPairs[j];
                        if (addedFoundElems.Any(x => x.IsEqual(secondTuple)))
                        {
                            continue;
                        }

                        try
                        {
                            ElementPair intersectingCut = null;
                            // While the group is still empty, a candidate is tested only against
                            // the seed. It passes when either bounding box contains the other with
                            // zero tolerance, or when the join outlines or bounding boxes
                            // intersect within the offset.
                            if (foundIntersected[foundIntersected.Count - 1].Count == 0)
                            {
                                if (firstPair.BBoxOutline.ContainsOtherOutline(secondTuple.BBoxOutline, 0.0) ||
                                    secondTuple.BBoxOutline.ContainsOtherOutline(firstPair.BBoxOutline, 0.0))
                                {
                                    intersectingCut = firstPair; // Если первый прям больше второго, то чередуем и первый в список
                                }
                                else if (firstPair.OpeningOutlineForJoin.Intersects(secondTuple.OpeningOutlineForJoin, offset)
                                         || firstPair.BBoxOutline.Intersects(secondTuple.BBoxOutline, offset))
                                {
                                    intersectingCut = firstPair;
                                }
                            }
                            else
                            {
                                // Once the group has members, only join outlines are tested,
                                // against every member including the seed; the first member found
                                // is taken. Any exception in these tests, including from a pair
                                // whose join outline is unset, is swallowed by the catch below and
                                // leaves the candidate out.
                                intersectingCut = foundIntersected[foundIntersected.Count - 1]
                                            .Where(x => x.OpeningOutlineForJoin.Intersects(secondTuple.OpeningOutlineForJoin, offset)).Select(x => x).FirstOrDefault();
                            }

                            if (intersectingCut != null)
                            {
                                // The seed is added on the first successful match only; on later
                                // matches intersectingCut is already a member and is not added
                                // again.
                                if (!foundIntersected[foundIntersected.Count - 1].Any(x => x.IsEqual(intersectingCut)))
                                {
                                    foundIntersected[foundIntersected.Count - 1].Add(intersectingCut);
                                    grouedPairsByInterections[grouedPairsByInterections.Count - 1].Add(intersectingCut);

                                    addedFoundElems.Add(intersectingCut);
                                }

                                // The accepted candidate becomes a member in its own right, so
                                // later candidates can attach through it, which chains groups
                                // across pairs that do not touch the seed.
                                foundIntersected[foundIntersected.Count - 1].Add(secondTuple);
                                grouedPairsByInterections[grouedPairsByInterections.Count - 1].Add(secondTuple);

                                addedFoundElems.Add(secondTuple);
                            }
                        }
                        catch { }
                    }
                }
            }

            // May contain empty lists for seeds without partners; callers skip groups with fewer
            // than two pairs.
            return grouedPairsByInterections;
        }

        /// <summary>
        /// Replaces a group of doors and windows in one host with a single instance whose family
        /// comes from one of the members, sized to the rectangle that spans them all. It returns
        /// null on any failure, and the originals are then kept.
        /// </summary>
        public static ElementPair JoinWindowDoorOpenings(CoBimCoreManager docManager, List<ElementPair> openings)
        {
            ElementPair createdPair = null;
            if (docManager != null)
            {
                if (!CollectionUtils.IsNullOrEmpty(openings))
                {
                    if (openings.Count > 0)
                    {
                        try
                        {
                            // The new instance is hosted by the host of the first member that has
                            // one; this is null when no member has a host.
                            var oldHost = openings.Where(x => x.HostElement != null && x.HostElement.oElement != null).Select(x => x.HostElement.oElement).FirstOrDefault();
                            List<ElementPair> openingsElements = new List<ElementPair>();
                            List<Element> oldOpenings = new List<Element>();

                            List<XYZ> joinPoints = new List<XYZ>();
                            List<XYZ> joinAssamblePoints = new List<XYZ>();
                            List<XYZ> heights = new List<XYZ>();
                            List<Level> levels = new List<Level>();

                            // Width and height directions come from the first member. A missing
                            // width vector falls back to the direction of the first member's host
                            // location curve, and a missing height vector falls back to vertical;
                            // if that host is absent, the exception ends the method with null.
                            XYZ newWidth = openings[0].WidthVector?.XYZ;
                            XYZ newHeight = openings[0].HeightVector?.XYZ;
                            if (newWidth == null)
                            {
                                newWidth = EvmeVik.Geometry.LocationUtils.GetVectorOfElementLocationCurve(openings[0].HostElement.oElement);
                            }

                            if (newHeight == null)
                            {
                                newHeight = XYZ.BasisZ;
                            }

                            // Each member contributes its location, its level, its corners in the
                            // shared width/height frame, and either itself or its sub-pairs.
                            foreach (var opening in openings)
                            {
                                if (opening != null && opening.oElement != null)
                                {
                                    Element curOpening = opening.oElement;
                                    XYZ p1 = curOpening.GetLocationPointPoint();
                                    heights.Add(p1);

                                    // A member that is itself a join contributes its sub-pairs
                                    // instead of itself, so the sub-pairs of the new pair stay a
                                    // flat list of original openings, which is what unjoin
                                    // re-inserts.
                                    if (!CollectionUtils.IsNullOrEmpty(opening.SubElementPairs))
                                    {
                                        openingsElements.AddRange(opening.SubElementPairs);
                                    }
                                    else
                                    {
                                        openingsElements.Add(opening);
                                    }

                                    oldOpenings.Add(curOpening);
                                    var curLevel = curOpening.GetLevel();
                                    if (curLevel != null)
                                    {
                                        levels.Add(curLevel);
                                    }

                                    // Corners are built from the member's extracted width and
                                    // height around its projected outline centre, so every member
                                    // is expressed in the same frame as the first.
                                    var points = GetFourPointsOfOpeningByExtractedDimensions(curOpening as FamilyInstance, newWidth, newHeight);
                                    if (points.Count > 0)
                                    {
                                        joinAssamblePoints.AddRange(points);
                                    }
                                }
                            }

                            // The outermost corners are taken along the width direction and along
                            // Z. Example: one window spanning 0 to 3 along the wall at Z 3 to 7,
                            // and another spanning 5 to 8 at Z 2 to 6, give bottom corners at 0
                            // and 8 with Z 2 and top corners at Z 7.
                            var assambleP = EvmeVik.ElementUtils.GeometryUtils.ElementGeometryBoundaryUtils.GetMostDistantPoints(joinAssamblePoints, newWidth, XYZ.BasisZ);
                            var newP1 = new XYZ(assambleP.Left.X, assambleP.Left.Y, assambleP.Bottom.Z);
                            var newP2 = new XYZ(assambleP.Right.X, assambleP.Right.Y, assambleP.Bottom.Z);

                            var p1Top = new XYZ(assambleP.Left.X, assambleP.Left.Y, assambleP.Top.Z);
                            var p2Top = new XYZ(assambleP.Right.X, assambleP.Right.Y, assambleP.Top.Z);

                            docManager.DocH.CurrentProjectDocument.Regenerate();

                            // Width is the bottom-edge length and height runs from the left bottom
                            // corner to the left top corner; the example above gives width 8 and
                            // height 5.
                            var width = newP1.DistanceTo(newP2);
                            var heights1 = p1Top.DistanceTo(newP1);
                            // The insertion point is the middle of the bottom edge, at the lowest
                            // Z of all members.
                            var insertPoint = PointUtils.GetMiddlePoint(newP1, newP2);
                            // The member whose family type is reused is chosen in this order: a
                            // door with a Bottom Offset parameter, then any member with that
                            // parameter, then the first door, then the first member.
                            var hostOpening = oldOpenings.Find(x => x.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors && ParameterUtilsAc.GetMultiLanguageParameter(x, "Bottom Offset") != null) as FamilyInstance;
                            if (hostOpening == null)
                            {
                                hostOpening = oldOpenings.Find(x => ParameterUtilsAc.GetMultiLanguageParameter(x, "Bottom Offset") != null) as FamilyInstance;
                                if (hostOpening == null)
                                {
                                    hostOpening = oldOpenings.Any(x => x.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors)
                                        ? oldOpenings.Find(x => x.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors) as FamilyInstance
                                        : oldOpenings.FirstOrDefault() as FamilyInstance;
                                }
                            }

                            FamilySymbol openingSymbol = hostOpening.Symbol;
                            // A type of the chosen family is requested for the computed width and
                            // height, so the new instance takes the template member's family.
                            FamilySymbol newOpeningSymbol = ElementPair.GetOpeningSymbol(docManager.DocH.CurrentProjectDocument, openingSymbol, width, heights1);

                            // The originals are deleted in the subtransaction that places the new
                            // instance. If placement then fails, it is rolled back, so the
                            // originals come back and the result is null.
                            FamilyInstance instance = null;
                            try
                            {
                                SubTransaction st = new SubTransaction(docManager.DocH.CurrentProjectDocument);
                                st.Start();
                                try
                                {
                                    DocumentUtils.DeleteElements(oldOpenings, docManager.DocH.CurrentProjectDocument);
                                    instance = EvmeVik.ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(docManager.DocH.CurrentProjectDocument, insertPoint, newOpeningSymbol, oldHost, LevelUtils.Level(oldHost), StructuralType.NonStructural);
                                    try
                                    {
                                        // The instance is nudged by a zero move and its location
                                        // is set explicitly to the insertion point, so placement
                                        // ends at insertPoint whatever the creation call chose.
                                        instance.MoveElement(XYZ.Zero, true);
                                        (instance.Location as LocationPoint).Point = insertPoint;
                                        st.Commit();
                                    }
                                    catch
                                    {
                                        // When the post-placement adjustment fails, the
                                        // subtransaction is rolled back, which removes the
                                        // instance again.
                                        st.RollBack();
                                        instance = null;
                                    }
                                }
                                catch { st.RollBack(); }

                                // These adjustments run after the subtransaction is committed, and
                                // their failures are ignored, so a placed instance is kept even if
                                // facing or size updates throw.
                                if (instance != null)
                                {
                                    try
                                    {
                                        instance.MoveElement(XYZ.Zero, true);
                                        docManager.DocH.RegenerateDocument();
                                        // Two flips leave the facing where it was; the final
                                        // facing is then decided by FlipFacingIfNeeded against the
                                        // host wall.
                                        instance.flipFacing();
                                        instance.flipFacing();

                                        StructuralOpeningUtils.FlipFacingIfNeeded(instance, oldHost as Wall);
                                    }
                                    catch { }

                                    // Both the door and the window size parameters are written
                                    // with the same values, so the size is set on either category.
                                    ParameterUtilsAc.SetParameterValue(instance, BuiltInParameter.DOOR_HEIGHT, heights1); // Назначение высоты
                                    ParameterUtilsAc.SetParameterValue(instance, BuiltInParameter.DOOR_WIDTH, width);

                                    ParameterUtilsAc.SetParameterValue(instance, BuiltInParameter.WINDOW_HEIGHT, heights1); // То же

                                    ParameterUtilsAc.SetParameterValue(instance, BuiltInParameter.WINDOW_WIDTH, width); // Назначение ширины
                                }
                            }
                            catch { }

                            if (instance != null)
                            {
                                ElementTransformUtils.MoveElement(docManager.DocH.CurrentProjectDocument, instance.Id, XYZ.Zero);

                                // The new pair starts unchanged and points at the new instance and
                                // the old host; its identifiers are copied from the placed
                                // instance.
                                ElementPair newPair = new ElementPair(instance, oldHost)
                                {
                                    PairStateType = ElementChangeType.None,
                                    FamilyAndType = instance.GetFamilyAndTypeName(true),
                                    oElement = instance,
                                    GUID = instance.UniqueId,
                                    Id = instance.Id.IntegerValue,
                                };
                                // Members are reset after their elements were deleted and kept as
                                // sub-pairs, so UnjoinOpening can later re-insert them from their
                                // stored data.
                                openingsElements.ForEach(x => { x.ResetOpening(); });
                                newPair.SubElementPairs = openingsElements;

                                createdPair = newPair;
                            }
                        }
                        catch { }
                    }
                }
            }

            return createdPair;
        }

        /// <summary>
        ///     Объединяет переданные в метод отверстия
        /// </summary>
        /// <param name="docManager">Менеджер проекта</param>
        /// <param name="openings">Список пар отверстий на объединение</param>
        /// <returns>Необъявленная перменная (создано в виде новой пары отверстий)</returns>
        public static ElementPair JoinOpenings(CoBimCoreManager docManager, List<ElementPair> openings)
        {
            // Builds one rectangular opening that covers every member of the group, placed on a
            // host face when one resolves and otherwise by host and level. Its cut offset is the
            // smallest one found, and its depth is the largest member depth. It returns null on
            // failure, and the subtransaction is then rolled back.
            ElementPair createdPair = null;
            if (docManager != null)
            {
                if (!CollectionUtils.IsNullOrEmpty(openings))
                {
                    if (openings.Count > 0)
                    {
                        try
                        {
                            // The new opening is placed in the host of the first member that has
                            // one; later members' hosts are not consulted.
                            var host = openings.Where(x => x.HostElement != null && x.HostElement.oElement != null).Select(x => x.HostElement.oElement).FirstOrDefault();

                            List<ElementPair> openingsElements = new List<ElementPair>();
                            List<Element> oldOpenings = new List<Element>();

                            // The largest depth among the members. When no member provides one,
                            // the fallback depth is written instead.
                            double longestOuterDiameter = 0;
                            // These end up holding the face of the last member whose host face
                            // resolves to a planar face; when set, the new instance is placed on
                            // that face.
                            Face hostFace = null;
                            XYZ hostFaceNormal = null;

                            List<XYZ> joinPoints = new List<XYZ>();
                            List<XYZ> joinAssamblePoints = new List<XYZ>();
                            List<Level> levels = new List<Level>();

                            Plane openingPlane = null;

                            foreach (var opening in openings)
                            {
                                if (opening != null && opening.oElement != null)
                                {
                                    Element curOpening = opening.oElement;
                                    XYZ p1 = curOpening.GetLocationPointPoint();

                                    try
                                    {
                                        // Depth is the running maximum over members. An exception
                                        // here, or in the host-face lookup, only skips the rest of
                                        // this block for the current member.
                                        longestOuterDiameter = Math.Max(longestOuterDiameter, ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(
                                            ParameterUtilsAc.GetMultiLanguageParameter(curOpening, GlobalParametersOpenings.ParameterName_Depth)));
                                        var planarHostFace = host.GetGeometryObjectFromReference((curOpening as FamilyInstance).HostFace) as PlanarFace;
                                        if (planarHostFace != null)
                                        {
                                            hostFaceNormal = planarHostFace.FaceNormal;
                                            hostFace = NewWallInformation.GetFacesWithReferences(host, new List<Face>() { planarHostFace })[0];
                                            Plane faceForWallPlane = EvmeVik.Geometry.PlaneUtils.NewPlane(planarHostFace.FaceNormal, planarHostFace.Origin);
                                        }
                                    }
                                    catch { }

                                    // The opening plane is built once, from the first member that
                                    // has a facing orientation, and is used for every member's
                                    // rectangle and for the final sizes.
                                    if (openingPlane == null) // Получение плоскости
                                    {
                                        XYZ facingOrientation = curOpening.GetFacingOrientation();
                                        if (host != null && host.Category != null)
                                        {
                                            // For hosts in the manager's host categories other
                                            // than walls, the plane normal is forced to vertical,
                                            // so the opening lies horizontal.
                                            if (docManager.DocH.HostCategories.Any(c => c == host.Category.Id.IntegerValue) && host.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Walls)
                                            {
                                                facingOrientation = XYZ.BasisZ;
                                            }
                                        }

                                        if (facingOrientation != null)
                                        {
                                            openingPlane = EvmeVik.Geometry.PlaneUtils.NewPlane(facingOrientation, curOpening.GetLocationPointPoint());
                                            XYZ handOrientation = curOpening.GetHandOrientation();
                                            openingPlane = EvmeVik.Geometry.PlaneUtils.NewPlane(facingOrientation, p1);

                                            // The plane is built from the pair's height and width
                                            // vectors when both exist, otherwise from facing ×
                                            // hand with the hand as the second axis. In both cases
                                            // the first axis runs along height and the second
                                            // along width, which is how JoinRectangles and
                                            // GetFourPointsOfOpening read XVec and YVec.
                                            if (opening.WidthVector != null && opening.HeightVector != null)
                                            {
                                                openingPlane =
                                                    EvmeVik.Geometry.PlaneUtils.NewPlane(opening.HeightVector.GetXYZ(), opening.WidthVector.GetXYZ(), p1);
                                            }
                                            else if (handOrientation != null)
                                            {
                                                openingPlane = EvmeVik.Geometry.PlaneUtils.NewPlane(facingOrientation.CrossProduct(handOrientation), handOrientation,
                                                    p1);
                                            }
                                        }
                                    }

                                    if (!CollectionUtils.IsNullOrEmpty(opening.SubElementPairs))
                                    {
                                        openingsElements.AddRange(opening.SubElementPairs);
                                    }
                                    else
                                    {
                                        openingsElements.Add(opening);
                                    }

                                    oldOpenings.Add(curOpening);
                                    var curLevel = curOpening.GetLevel();
                                    if (curLevel != null)
                                    {
                                        levels.Add(curLevel);
                                    }

                                    // The member's host plane orients its corners. For a joined
                                    // member without one, the first sub-pair that yields a plane
                                    // is used.
                                    var hostPlaneForCurrentOpening = opening.GetHostPlane(p1, false);
                                    if (hostPlaneForCurrentOpening == null && !CollectionUtils.IsNullOrEmpty(opening.SubElementPairs))
                                    {
                                        foreach (var s in opening.SubElementPairs)
                                        {
                                            hostPlaneForCurrentOpening = s.GetHostPlane(p1, false);
                                            if (hostPlaneForCurrentOpening != null)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Two corner sets are kept: joinPoints includes each member's
                                    // cut offset on every side, and joinAssamblePoints is the bare
                                    // opening. Comparing them later recovers a single cut offset
                                    // for the new opening.
                                    var points = GetFourPointsOfOpening(curOpening, true, hostPlaneForCurrentOpening);
                                    if (points.Count > 0)
                                    {
                                        joinPoints.AddRange(points);
                                    }

                                    var points2 = GetFourPointsOfOpening(curOpening, false, hostPlaneForCurrentOpening);
                                    if (points2.Count > 0)
                                    {
                                        joinAssamblePoints.AddRange(points2);
                                    }
                                }
                            }


                            double width = 0;
                            double height = 0;
                            XYZ min = null;
                            XYZ max = null;
                            // The bare rectangle only supplies min and max for the offset
                            // calculation. For a wall host, the wall-direction fit is preferred
                            // and the plane-based fit is used again when it fails or gives a zero
                            // side.
                            JoinRectangles(joinAssamblePoints, openingPlane, out width, out height, out min, out max);

                            if (host is Wall)
                            {
                                var newInsPt = JoinRectanglesWall(host, joinAssamblePoints, openingPlane, out width, out height, out min, out max);
                                if (newInsPt == null || DoubleUtilities.IsDoublesEqual(width, 0) || DoubleUtilities.IsDoublesEqual(height, 0))
                                {
                                    JoinRectangles(joinAssamblePoints, openingPlane, out width, out height, out min, out max);
                                }
                            }

                            XYZ minCut = null;
                            XYZ maxCut = null;
                            // The insertion point and the sizes come from the rectangle that
                            // includes cut offsets, with the same wall-first rule as above.
                            XYZ insertionPoint = JoinRectangles(joinPoints, openingPlane, out width, out height, out minCut, out maxCut);
                            if (host is Wall)
                            {
                                insertionPoint = JoinRectanglesWall(host, joinPoints, openingPlane, out width, out height, out minCut, out maxCut);
                                if (insertionPoint == null || DoubleUtilities.IsDoublesEqual(width, 0) || DoubleUtilities.IsDoublesEqual(height, 0))
                                {
                                    insertionPoint = JoinRectangles(joinPoints, openingPlane, out width, out height, out minCut, out maxCut);
                                }
                            }

                            // Example: one member with a bare size of 2 × 1 and a cut offset of
                            // 0.1 has a cut rectangle of 2.2 × 1.2; the corners differ by 0.1 on
                            // each axis, so minCutOffset is 0.1 and the body below becomes 2.0 ×
                            // 1.0, which the cut offset parameter then widens back.
                            var minCutOffset = GetMinCutOffset(minCut, maxCut, min, max, openingPlane);
                            height -= minCutOffset * 2;
                            width -= minCutOffset * 2;

                            // The level is looked up from the insertion point's Z alone.
                            Level goodLevel = GetGoodLevel(docManager.DocH.CurrentProjectDocument, levels, insertionPoint);

                            // The joined result is always the rectangular opening type, whatever
                            // shapes the members had.
                            FamilySymbol openingSymbol = CutDocumentManager.GetOpeningSymbolByOpeningShape(docManager.DocH.CurrentProjectDocument, OpeningShape.Rectangle);
                            Reference refer = hostFace?.Reference;

                            // The originals are deleted in a subtransaction with the placement,
                            // which is rolled back when no joined opening results, so the
                            // originals come back and null is returned.
                            docManager.DocH.StartSubTransaction();
                            DocumentUtils.DeleteElements(oldOpenings, docManager.DocH.CurrentProjectDocument);
                            FamilyInstance instance = null;

                            // Without a host face, the instance is placed by host and level, and
                            // the sill height is set to Z minus the level elevation: Z 12.5 on a
                            // level at 10 gives 2.5. A null level throws here, the outer catch
                            // leaves the result null, and the subtransaction is rolled back.
                            if (hostFace == null)
                            {
                                instance = EvmeVik.ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(docManager.DocH.CurrentProjectDocument, insertionPoint, openingSymbol, host, goodLevel, StructuralType.NonStructural);
                                if (instance != null)
                                {
                                    ParameterUtilsAc.SetParameterValue(instance, BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM, insertionPoint.Z - goodLevel.Elevation); // Назначение высоты
                                }
                            }
                            else if (hostFace.Reference != null)
                            {
                                instance = EvmeVik.ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(docManager.DocH.CurrentProjectDocument, hostFace.Reference, insertionPoint, XYZ.Zero, openingSymbol);
                            }
                            else
                            {
                                instance = EvmeVik.ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(docManager.DocH.CurrentProjectDocument, refer, insertionPoint, XYZ.Zero, openingSymbol);
                            }

                            if (instance != null)
                            {
                                // A zero move is applied before the size parameters are written.
                                ElementTransformUtils.MoveElement(docManager.DocH.CurrentProjectDocument, instance.Id, XYZ.Zero);

                                // Height and width are the cut rectangle reduced by twice the
                                // recovered cut offset.
                                ParameterUtilsAc.SetParameterValue(instance, GlobalParametersOpenings.h_ParameterName, height); // Назначение высоты
                                ParameterUtilsAc.SetParameterValue(instance, GlobalParametersOpenings.b_ParameterName, width); // Назначение ширины 

                                var cutOffsetParam = ParameterUtilsAc.GetMultiLanguageParameter(instance, GlobalParametersOpenings.ParameterName_CutOffset);
                                var depthOffsetParam = ParameterUtilsAc.GetMultiLanguageParameter(instance, GlobalParametersOpenings.ParameterName_DepthOffset);
                                var depthParam = ParameterUtilsAc.GetMultiLanguageParameter(instance, GlobalParametersOpenings.ParameterName_Depth);

                                ParameterUtilsAc.SetParameterValue(cutOffsetParam, minCutOffset);
                                // A fixed fallback depth is written when no member reported a
                                // positive depth.
                                ParameterUtilsAc.SetParameterValue(depthParam, longestOuterDiameter > 0 ? longestOuterDiameter : 1.3123359580052494);
                                // The depth offset is the largest among the flattened members; Max
                                // throws on an empty list, but every group here has at least one
                                // member.
                                var depthOffsetValue = openingsElements.Max(x => x.DepthOffset);
                                ParameterUtilsAc.SetParameterValue(depthOffsetParam, depthOffsetValue);

                                // The new pair records both the calculated insertion point and the
                                // location the instance actually got, plus sizes with the cut
                                // offset already removed.
                                ElementPair newPair = new ElementPair(instance, host)
                                {
                                    PairStateType = ElementChangeType.None,
                                    oElement = instance,
                                    GUID = instance.UniqueId,
                                    FamilyAndType = instance.GetFamilyAndTypeName(true),
                                    Id = instance.Id.IntegerValue,
                                    Dimentions = new DimensionsInfo(),
                                };
                                newPair.Dimentions.HeightOrOuterDiameter = height;
                                newPair.Dimentions.WidthOrInnerDiameter = width;
                                newPair.InsertedDimentions = newPair.Dimentions;
                                newPair.CutOffset = minCutOffset;
                                newPair.DepthOffset = depthOffsetValue;
                                newPair.CalculatedInsertPoint = new EvmeVik.ElementUtils.StorageClasses.XYZPoint(insertionPoint);
                                newPair.InsertedPoint = new EvmeVik.ElementUtils.StorageClasses.XYZPoint(instance.GetLocationPointPoint());

                                var pt1 = instance.GetLocationPointPoint();
                                // The location line runs along facing × hand through the instance,
                                // or vertically for non-wall host categories, and is then extended
                                // by 20 at each end, so it reaches well past the host's thickness.
                                XYZ pt2 = pt1 + EvmeVik.Geometry.VectorUtils.GetCrossProduct(instance.FacingOrientation, instance.HandOrientation).Normalize() * 1.0;
                                if (host != null && host.Category != null && docManager.DocH.HostCategories.Any(c => c == host.Category.Id.IntegerValue) && host.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Walls)
                                {
                                    pt2 = pt1 + XYZ.BasisZ * 1.0;
                                }

                                EvmeVik.Geometry.LineUtils.LengthenLine(ref pt1, ref pt2, 20.0, 20.0);
                                newPair.CuttingElement.LocationLine = new EvmeVik.ElementUtils.StorageClasses.LinePoints(pt1, pt2);
                                // Export parameters are the ones common to all members; the cut
                                // category and config name are taken from the first member only.
                                newPair.CuttingElement.ExportParameters = ElementPairUtils.GetCommonExportParameters(openingsElements);
                                newPair.CuttingElement.CutCategoryName = openingsElements[0].CuttingElement.CutCategoryName;

                                // Duplicate marking values are dropped before sorting, so members
                                // marked A2, A2 and B1 produce two entries joined by a comma and a
                                // space.
                                List<string> markings = new List<string>();
                                foreach (var subP in openingsElements)
                                {
                                    if (!markings.Any(x => x == subP.MarkingValue))
                                    {
                                        markings.Add(subP.MarkingValue);
                                    }
                                }

                                if (!CollectionUtils.IsNullOrEmptyIList(markings))
                                {
                                    markings.Sort(new Utilities.Comparers.AlphanumComparatorFast<string>(false));
                                    newPair.MarkingValue = string.Join(", ", markings);
                                }

                                newPair.ProcessedByConfigName = openingsElements[0].ProcessedByConfigName;

                                // MEP system data and the elevation calculation setup are derived
                                // from the members and stored on the new pair.
                                ElementPairUtils.CollectMepSystemsData(openingsElements, newPair);
                                ElementPairUtils.DefineElevetionCalculationSystemAndTypeBySubPairs(newPair, openingsElements);
                                
                                newPair.CurrentElementForm = OpeningShape.Rectangle;
                                newPair.ElementForm = OpeningShape.Rectangle;

                                // Members are reset and attached after all values derived from
                                // them have been read.
                                openingsElements.ForEach(x => { x.ResetOpening(); });
                                newPair.SubElementPairs = openingsElements;

                                CutDocumentManager.WriteParamsToElement(instance, newPair.CuttingElement.ExportParameters);

                                // Shape and marking are assigned first, then the document is
                                // regenerated before the elevation is calculated; any failure here
                                // is ignored and the pair is still returned.
                                try
                                {
                                    newPair.AssignShapeValue(docManager.DocH.UiApp);
                                    newPair.AssignMarkingValue(docManager.DocH.UiApp);
                                    docManager.DocH.RegenerateDocument();

                                    string errorToWrite = string.Empty;
                                    newPair.CalculateElevation(docManager.DocH.UiApp, out errorToWrite, false);
                                    newPair.AssignDateCreated(docManager.DocH.UiApp);
                                    newPair.AssignUserName(docManager.DocH.UiApp);
                                    newPair.AssignShapeValue(docManager.DocH.UiApp);
                                    newPair.AssignHostSharedParameter();
                                    newPair.AssignConfigName(docManager.DocH.UiApp);
                                    newPair.AssignMepSystemDataParameters();
                                    newPair.CopyHostParameters();
                                }
                                catch { }

                                #region Vert Cutting Geometry for Wall Openings

                                try
                                {
                                    // This block runs only for hosts in the manager's host
                                    // categories that are not walls, which are the hosts where the
                                    // opening plane was made horizontal.
                                    if (host != null && host.Category != null && docManager.DocH.HostCategories.Contains(host.Category.Id.IntegerValue) && host.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Walls)
                                    {
                                        // Two extra corners come from lines along the plane axes
                                        // through minCut and maxCut: the X line through minCut
                                        // meets the Y line through maxCut at one corner, and the
                                        // other pair of lines meets at the opposite corner.
                                        List<XYZ> vertPoints = new List<XYZ>()
                                            {
                                                minCut, maxCut
                                            };

                                        var line1 = EvmeVik.Geometry.LineUtils.NewLine(minCut, openingPlane.XVec, false);
                                        var line2 = EvmeVik.Geometry.LineUtils.NewLine(minCut, openingPlane.YVec, false);
                                        var line3 = EvmeVik.Geometry.LineUtils.NewLine(maxCut, openingPlane.XVec, false);
                                        var line4 = EvmeVik.Geometry.LineUtils.NewLine(maxCut, openingPlane.YVec, false);

                                        XYZ point1 = line1.GetCurvesIntersectionPoint(line4);
                                        XYZ point2 = line2.GetCurvesIntersectionPoint(line3);

                                        vertPoints.Add(point1);
                                        vertPoints.Add(point2);

                                        List<Face> faces = new List<Face>();
                                        var lineIns = newPair.CuttingElement.LocationLine.GetGeometryLine();
                                        var faceNormal = instance.FacingOrientation;
                                        // With a known host face, the instance is rotated about
                                        // the face normal through the insertion point, so that its
                                        // facing follows the slope vector at that point. The slope
                                        // and the family rotation angle are then written from the
                                        // plane's width axis.
                                        if (hostFace != null)
                                        {
                                            var vertRotVector = insertionPoint.GetSlopeVector(hostFaceNormal);
                                            var hostLine = EvmeVik.Geometry.LineUtils.NewLineUnbound(insertionPoint, hostFaceNormal);
                                            var rotAng = instance.FacingOrientation.AngleOnPlaneTo(vertRotVector, hostFaceNormal);

                                            ElementTransformUtils.RotateElement(docManager.DocH.CurrentProjectDocument, instance.Id, hostLine, rotAng);

                                            ElementPair.SetSlope(instance, hostFaceNormal);
                                            var opRot = CommonOpening.GetFamilyRotateAngle(openingPlane.YVec, instance);
                                            ParameterUtilsAc.SetParameterValue(instance, GlobalParametersOpenings.ParameterName_Rotate, opRot); // Назначение угла вращения
                                        }
                                    }
                                }
                                catch { }

                                #endregion

                                // The result is set only after placement and parameter writing
                                // have finished, so any earlier exception leaves it null and
                                // triggers the rollback below.
                                createdPair = newPair;
                            }
                        }
                        catch { }

                        // Passing true when no pair was created rolls back the deletion of the
                        // originals together with any partial placement.
                        docManager.DocH.CommitSubTransaction(createdPair == null, false);
                    }
                }
            }

            return createdPair;
        }


        /// <summary>
        ///     Разделяет переданные в метод объединения
        /// </summary>
        /// <param name="docManager">Менеджер проекта</param>
        /// <param name="openings">Список пар отверстий для разделения</param>
        /// <returns>Необъявленная перменная (деления созданного/ых объединения/ий)</returns>
        public static List<ElementPair> UnjoinOpenings(CoBimCoreManager docManager, List<ElementPair> openings)
        {
            // Each joined pair is split in its own subtransaction. The split is kept only when at
            // least one returned pair is not marked Delete; otherwise it is rolled back and the
            // joined instance stays.
            List<ElementPair> unjoinedPairs = new List<ElementPair>();
            if (!CollectionUtils.IsNullOrEmpty(openings))
            {
                foreach (var opening in openings)
                {
                    // Pairs without sub-pairs are not joins and are skipped without a
                    // subtransaction.
                    if (opening != null && !CollectionUtils.IsNullOrEmpty(opening.SubElementPairs))
                    {
                        docManager.DocH.StartSubTransaction();
                        // Members are re-inserted from their stored data, without recomputing
                        // insertion data.
                        var unjoined = UnjoinOpening(docManager, opening, false);
                        if (!CollectionUtils.IsNullOrEmpty(unjoined))
                        {
                            if (unjoined.Any(x => x.PairStateType != ElementChangeType.Delete))
                            {
                                unjoinedPairs.AddRange(unjoined);
                                docManager.DocH.CommitSubTransaction(false, false);
                                continue;
                            }
                        }

                        docManager.DocH.CommitSubTransaction(true, false);
                    }
                }
            }

            return unjoinedPairs;
        }

        /// <summary>
        ///     Разделяет переданное объединеие деления
        /// </summary>
        /// <param name="docManager">Менеджер проекта</param>
        /// <param name="joinedPair">Пара-объединение для разделения</param>
        /// <param name="recalculateInsertionData">По необходимости, осуществляется перерасчет вставки обычных (неголовых) отверстий</param>
        /// <returns>Необъявленная перменная (деления созданного/ых объединения/ий)</returns>
        public static List<ElementPair> UnjoinOpening(CoBimCoreManager docManager, ElementPair joinedPair, bool recalculateInsertionData)
        {
            // Deletes the joined instance, then re-inserts each member that is not marked Delete.
            // The joined pair is returned marked Delete only when at least one pair is returned.
            List<ElementPair> unjoinedPairs = new List<ElementPair>();
            if (joinedPair != null)
            {
                if (!CollectionUtils.IsNullOrEmpty(joinedPair.SubElementPairs))
                {
                    try
                    {
                        #region Removing Joining Elements

                        try
                        {
                            if (joinedPair.oElement != null && joinedPair.oElement.Id != ElementId.InvalidElementId)
                            {
                                // The document is regenerated after the deletion, before any
                                // member is re-inserted.
                                DocumentUtils.DeleteElement(joinedPair.oElement);
                                docManager.DocH.RegenerateDocument();
                            }
                        }
                        catch { }

                        #endregion

                        List<ElementPair> pairsToUpdate = new List<ElementPair>();
                        foreach (var subPair in joinedPair.SubElementPairs)
                        {
                            // Members already marked Delete are not re-inserted; they are returned
                            // as they are, so the caller sees them together with the rest.
                            if (subPair.PairStateType == ElementChangeType.Delete)
                            {
                                unjoinedPairs.Add(subPair);
                            }
                            else
                            {
                                // Marking the member Add makes InsertUpdatePair treat it as a new
                                // insertion.
                                subPair.PairStateType = ElementChangeType.Add;
                                pairsToUpdate.Add(subPair);
                            }
                        }

                        if (!CollectionUtils.IsNullOrEmptyIList(pairsToUpdate))
                        {
                            // When requested, the analyzer recomputes model data for the members
                            // by reference before they are inserted.
                            if (recalculateInsertionData)
                            {
                                ModelDataAnalyzerOld mda = new ModelDataAnalyzerOld(docManager);
                                mda.GetModelData(ref pairsToUpdate);
                            }

                            if (!CollectionUtils.IsNullOrEmptyIList(pairsToUpdate))
                            {
                                foreach (var updPair in pairsToUpdate)
                                {
                                    ElementChangeTypeResult result = ElementChangeTypeResult.None;
                                    updPair.InsertUpdatePair(docManager, false, ref result, true);
                                    // A member counts as unjoined only if insertion left it with
                                    // an element and an unchanged state; otherwise it is not
                                    // returned.
                                    if (updPair.oElement != null && updPair.PairStateType == ElementChangeType.None)
                                    {
                                        unjoinedPairs.Add(updPair);
                                    }
                                }
                            }
                        }

                        // Example: if every member was already marked Delete, the list holds only
                        // those, so the joined pair is marked Delete and appended as well;
                        // UnjoinOpenings then sees only Delete entries and rolls back.
                        if (!CollectionUtils.IsNullOrEmptyIList(unjoinedPairs))
                        {
                            joinedPair.oElement = null;
                            joinedPair.SubElementPairs = null;
                            joinedPair.PairStateType = ElementChangeType.Delete;
                            unjoinedPairs.Add(joinedPair);
                        }
                    }
                    catch { }
                }
            }

            return unjoinedPairs;
        }

        /// <summary>
        /// Sets the outline that GroupElementsForJoinByOffset compares. It is the box around the
        /// four corners that include the cut offset, laid out in the host plane, or the element's
        /// bounding box when no host plane exists. When a plane exists but no four corners result,
        /// the previous outline is kept.
        /// </summary>
        public static void CalculateElementPairOutlineForJoinery(ElementPair pair)
        {
            if (GlobalParametersOpenings.IsAnyValidOpening(pair.oElement))
            {
                Plane plane = pair.GetHostPlane(pair.oElement.GetLocationPointPoint(), true);
                if (plane != null)
                {
                    var points1 = GetFourPointsOfOpening(pair.oElement, true, plane);
                    // When the parameter-based corners are empty, corners are rebuilt from the
                    // pair's width and height vectors and the element's own outline.
                    if (CollectionUtils.IsNullOrEmptyIList(points1) && pair.oElement is FamilyInstance)
                    {
                        points1 = GetFourPointsOfOpening(pair.oElement as FamilyInstance, pair.WidthVector.XYZ, pair.HeightVector.XYZ, true);
                    }

                    if (!CollectionUtils.IsNullOrEmptyIList(points1))
                    {
                        if (points1.Count == 4)
                        {
                            // The Outline starts from the first two corners and grows to include
                            // the other two, so it is the axis-aligned box around all four.
                            Outline outline1 = new Outline(points1[0], points1[1]);
                            outline1.AddPoint(points1[2]);
                            outline1.AddPoint(points1[3]);

                            pair.OpeningOutlineForJoin = outline1;
                        }
                    }
                }
                else
                {
                    pair.OpeningOutlineForJoin = pair.oElement.GetBoundingBox().GetOutline();
                }
            }
        }

        #endregion

        #region Get Four Points Of Different Openings
        /// <summary>
        ///     Получить четыре точки габаритного контура отверстия
        /// </summary>
        /// <param name="opening">Отверстие</param>
        /// <param name="useCutOffset">Применить ли смещение отвезки</param>
        /// <param name="hostPlane">Плоскость хоста</param>
        /// <returns></returns>
        public static List<XYZ> GetFourPointsOfOpening(Element opening, bool useCutOffset = true, Plane hostPlane = null)
        {
            // Returns the four corners of an opening from its size parameters, centred on its
            // location point in a plane whose X axis carries height and whose Y axis carries
            // width. It returns an empty list when the size is too small, the location is missing,
            // or anything throws.
            List<XYZ> points = new List<XYZ>();
            try
            {
                if (opening != null)
                {
                    XYZ point = opening.GetLocationPointPoint();

                    var heightParam = ParameterUtilsAc.GetParameter(opening, GlobalParametersOpenings.h_ParameterName);
                    var widthParam = ParameterUtilsAc.GetParameter(opening, GlobalParametersOpenings.b_ParameterName);
                    var diameterParam = ParameterUtilsAc.GetParameter(opening, GlobalParametersOpenings.D_ParameterName);

                    var cutOffsetParam = ParameterUtilsAc.GetMultiLanguageParameter(opening, GlobalParametersOpenings.ParameterName_CutOffset);

                    double height = 0.0;
                    double width = 0.0;
                    // Height and width parameters take precedence; a diameter alone gives a square
                    // of that side.
                    if (heightParam != null && widthParam != null)
                    {
                        height = heightParam.AsDouble();
                        width = widthParam.AsDouble();
                    }
                    else if (diameterParam != null)
                    {
                        height = diameterParam.AsDouble();
                        width = diameterParam.AsDouble();
                    }

                    // Применяем смещение
                    if (useCutOffset)
                    {
                        // The cut offset widens each side. Example: height 1, width 2 and cut
                        // offset 0.1 give 1.2 × 2.2, so the corners sit at ±0.6 along X and ±1.1
                        // along Y.
                        if (cutOffsetParam != null)
                        {
                            double curValue = cutOffsetParam.AsDouble();
                            height += curValue * 2;
                            width += curValue * 2;
                        }
                    }

                    var predefinedHostIds = GlobalParametersOpenings.PredefinedHostCategoriesToCut(false);
                    // Рассчитываем габаритные точки
                    if (height > 0.01 && width > 0.01 && point != null)
                    {
                        XYZ outerDiamVector = opening.GetFacingOrientation();
                        XYZ innerDiamVector = opening.GetHandOrientation();

                        Element host = null;
                        try // Пробуем получить хоста
                        {
                            host = (opening as FamilyInstance).Host;
                        }
                        catch { }

                        // For predefined non-wall host categories, the normal is forced to
                        // vertical so the rectangle lies horizontal.
                        if (host != null && host.Category != null
                            && predefinedHostIds.Contains(host.Category.Id.IntegerValue)
                            && host.Category.Id.IntegerValue != (int)BuiltInCategory.OST_Walls)
                        {
                            outerDiamVector = XYZ.BasisZ;
                        }

                        if (outerDiamVector != null)
                        {
                            Plane opPlane = null;
                            // A supplied host plane overrides the instance's own orientation;
                            // otherwise the plane is built from facing × hand with the hand as the
                            // width axis.
                            if (hostPlane != null)
                            {
                                opPlane = hostPlane;
                            }
                            else
                            {
                                if (innerDiamVector != null)
                                {
                                    opPlane = EvmeVik.Geometry.PlaneUtils.NewPlane(outerDiamVector.CrossProduct(innerDiamVector), innerDiamVector, point);
                                }
                                else
                                {
                                    opPlane = EvmeVik.Geometry.PlaneUtils.NewPlane(outerDiamVector, point);
                                }
                            }

                            if (opPlane != null)
                            {
                                // Corners are added in the order (+X,+Y), (+X,−Y), (−X,+Y),
                                // (−X,−Y), which is not a walk around the rectangle, so only their
                                // bounding extents should be used.
                                XYZ localPoint = point + opPlane.XVec * height / 2;
                                XYZ localPoint2 = point + opPlane.XVec.Negate() * height / 2;
                                points.Add(localPoint + opPlane.YVec * width / 2);
                                points.Add(localPoint + opPlane.YVec.Negate() * width / 2);
                                points.Add(localPoint2 + opPlane.YVec * width / 2);
                                points.Add(localPoint2 + opPlane.YVec.Negate() * width / 2);
                            }
                        }
                        else
                        {
                            // Without a facing orientation, the rectangle is axis-aligned, with
                            // width along world X and height along Z.
                            var localPoint = point + XYZ.BasisX * width / 2;
                            var localPoint2 = point + XYZ.BasisX.Negate() * width / 2;
                            points.Add(localPoint + XYZ.BasisZ * height / 2);
                            points.Add(localPoint + XYZ.BasisZ.Negate() * height / 2);
                            points.Add(localPoint2 + XYZ.BasisZ * height / 2);
                            points.Add(localPoint2 + XYZ.BasisZ.Negate() * height / 2);
                        }
                    }
                }
            }
            catch { }

            return points;
        }

        /// <summary>
        /// Builds corners from the element's analysed outline in the plane given by the height and
        /// width vectors. The other two corners are found by projecting each extreme onto a line
        /// through the opposite extreme along the height vector, so point1 shares minPoint's
        /// position along height and point2 shares maxPoint's.
        /// </summary>
        public static List<XYZ> GetFourPointsOfOpening(FamilyInstance opening, XYZ widthV, XYZ heightV, bool useCutOffset = true)
        {
            List<XYZ> points = new List<XYZ>();
            try
            {
                Plane plane = EvmeVik.Geometry.PlaneUtils.NewPlane(heightV, widthV, opening.GetLocationPointPoint());
                EvmeVik.GeometryAnalyzer.DataClasses.HostOpening opAnl = new EvmeVik.GeometryAnalyzer.DataClasses.HostOpening(opening);

                XYZ minPoint = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, opAnl.OpeningOutline.MinimumPoint);
                XYZ maxPoint = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, opAnl.OpeningOutline.MaximumPoint);
                if (minPoint != null && maxPoint != null)
                {
                    XYZ point1 = EvmeVik.Geometry.ProjectionUtils.GetPointProjected(EvmeVik.Geometry.LineUtils.NewLineUnbound(maxPoint, heightV), minPoint);
                    XYZ point2 = EvmeVik.Geometry.ProjectionUtils.GetPointProjected(EvmeVik.Geometry.LineUtils.NewLineUnbound(minPoint, heightV), maxPoint);
                    // When the cut offset is not used, the Bottom Offset parameter moves minPoint
                    // and point1, which share the low position along height, along the height
                    // vector by its value.
                    if (!useCutOffset)
                    {
                        var bottomOffsetParameter = ParameterUtilsAc.GetMultiLanguageParameter(opening, "Bottom Offset");
                        if (bottomOffsetParameter != null)
                        {
                            double h = bottomOffsetParameter.AsDouble();
                            minPoint += heightV * h;
                            point1 += heightV * h;
                        }
                    }

                    points.Add(minPoint);
                    points.Add(maxPoint);
                    points.Add(point1);
                    points.Add(point2);
                }
            }
            catch { }

            return points;
        }

        public static List<XYZ> GetFourPointsOfOpeningByExtractedDimensions(FamilyInstance opening, XYZ widthV, XYZ heightV)
        {
            // Builds a width × height rectangle from the sizes reported by StructuralOpeningUtils,
            // centred on the middle of the analysed outline, and projects it onto the plane
            // through the instance location whose normal is height × width.
            List<XYZ> points = new List<XYZ>();
            try
            {
                Plane plane = EvmeVik.Geometry.PlaneUtils.NewPlane(EvmeVik.Geometry.VectorUtils.GetCrossProduct(heightV, widthV).Normalize(), opening.GetLocationPointPoint());
                EvmeVik.GeometryAnalyzer.DataClasses.HostOpening opAnl = new EvmeVik.GeometryAnalyzer.DataClasses.HostOpening(opening);

                XYZ minPoint = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, opAnl.OpeningOutline.MinimumPoint);
                XYZ maxPoint = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, opAnl.OpeningOutline.MaximumPoint);

                double width = 1;
                double height = 1;
                // Width and height start at 1, so that value is used for any size the helper
                // leaves unchanged.
                StructuralOpeningUtils.GetDimensions(opening, ref width, ref height, opening.Document, true);

                // Example: centre (0,0,5), width 3 along X and height 2 along Z give point1
                // (−1.5,0,4), point2 (1.5,0,4), point3 (−1.5,0,6) and point4 (1.5,0,6).
                XYZ point1 = PointUtils.GetMiddlePoint(minPoint, maxPoint) + heightV.Negate() * height / 2;
                point1 += widthV.Negate() * width / 2;

                XYZ point2 = point1 + widthV * width;
                XYZ point3 = point1 + heightV * height;
                XYZ point4 = point3 + widthV * width;

                point1 = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, point1);
                point2 = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, point2);
                point3 = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, point3);
                point4 = EvmeVik.Geometry.ProjectionUtils.PointProjectionOnPlane(plane, point4);

                // The min and max points only gate the output here; the returned corners do not
                // use them.
                EvmeVik.Geometry.BoundingBoxUtils.FixBBoxMinMax(ref minPoint, ref maxPoint);

                if (minPoint != null && maxPoint != null)
                {
                    // Corners are returned in the order bottom-left, top-left, top-right,
                    // bottom-right, walking around the rectangle.
                    points.Add(point1);
                    points.Add(point3);
                    points.Add(point4);
                    points.Add(point2);
                }
            }
            catch { }

            return points;
        }
        #endregion

        #region Join Rectanles
        /// <summary>
        ///     Рассчитывает габаритные точки прямоугольника, описывающего точки, заданные в методе
        /// </summary>
        /// <param name="points">Точки для описания</param>
        /// <param name="plane">Плоскость отверстия</param>
        /// <param name="width">Ширина охватывающего прямоугольника</param>
        /// <param name="heigth">Высота охватывающего прямоугольника</param>
        /// <param name="min">Минимальная точка охватывающего прямоугольника</param>
        /// <param name="max">Максимальная точка охватывающего прямоугольника</param>
        /// <returns>Средняя точка охватывающего прямоугольника</returns>
        public static XYZ JoinRectangles(List<XYZ> points, Plane plane, out double width, out double heigth, out XYZ min, out XYZ max)
        {
            // Calc X, Y
            double minX = points.Min(p => p.X);
            // These are world-axis extents; an empty list throws from Min, and JoinOpenings' outer
            // catch then turns that into a null result.
            double minY = points.Min(p => p.Y);
            double maxX = points.Max(p => p.X);
            double maxY = points.Max(p => p.Y);
            double minZ = points.Min(p => p.Z);
            double maxZ = points.Max(p => p.Z);
            width = maxX - minX;
            heigth = maxY - minY;
            // Without a plane, a zero Y extent switches height to the Z extent, which suits
            // vertical openings in walls running along X.
            if (DoubleUtilities.IsDoublesEqual(heigth, 0)) { heigth = maxZ - minZ; }
            min = new XYZ(minX, minY, minZ);
            max = new XYZ(maxX, maxY, maxZ);
            if (plane != null)
            {
                // With a plane, the box diagonal is projected onto the plane axes. Example: min
                // (0,0,0) and max (4,0,3), with XVec along Z and YVec along X, give height 3 and
                // width 4; the returned midpoint is (2,0,1.5).
                var diag = max.Subtract(min);
                heigth = Math.Abs(diag.DotProduct(plane.XVec));
                try
                {
                    if (DoubleUtilities.IsDoublesEqual(heigth, 0))
                    {
                        // A zero height along XVec falls back to the extent along the plane
                        // normal.
                        heigth = Math.Abs(diag.DotProduct(plane.Normal));
                    }
                }
                catch { }
                width = Math.Abs(diag.DotProduct(plane.YVec));
            }

            return PointUtils.GetMiddlePoint(min, max);
        }

        /// <summary>
        /// Fits the rectangle along the wall's location curve rather than the world axes, so walls
        /// that are not axis-aligned get their true length. On any failure it returns null with
        /// zero sizes, and callers then fall back to JoinRectangles.
        /// </summary>
        public static XYZ JoinRectanglesWall(Element host, List<XYZ> points, Plane plane, out double width, out double heigth, out XYZ min, out XYZ max)
        {
            try
            {
                Curve curve = host.GetLocationCurveCurve();
                if (curve != null)
                {
                    var comparer = new EvmeVik.Geometry.Comparers.XYZ_ByDirectionComparer(EvmeVik.Geometry.VectorUtils.GetVectorOfCurve(curve));
                    // Sorting is in place, so the caller's point list is reordered along the wall
                    // direction; the first and last points become the horizontal extremes.
                    points.Sort(comparer);

                    XYZ minXY = points.FirstOrDefault();
                    XYZ maxXY = points.LastOrDefault();
                    double minZ = points.Min(p => p.Z);
                    double maxZ = points.Max(p => p.Z);

                    // Example: a wall along X with points at x 1 to 6 and Z 0 to 3 gives width 5
                    // and height 3, and the midpoint sits at x 3.5 and Z 1.5.
                    width = new XYZ(minXY.X, minXY.Y, minZ).DistanceTo(new XYZ(maxXY.X, maxXY.Y, minZ));
                    heigth = maxZ - minZ;

                    min = new XYZ(minXY.X, minXY.Y, minZ);
                    max = new XYZ(maxXY.X, maxXY.Y, maxZ);

                    return PointUtils.GetMiddlePoint(min, max);
                }
            }
            catch { }

            min = null;
            max = null;
            heigth = 0;
            width = 0;

            return null;
        }
        #endregion

        #region Unjoin Structural Openings
        /// <summary>
        ///     Разделяет переданные в метод объединения
        /// </summary>
        /// <param name="mda">Анализатор данных модели</param>
        /// <param name="openings">Список пар отверстий для разделения</param>
        /// <returns>Необъявленная перменная (деления созданного/ых объединения/ий)</returns>
        public static List<ElementPair> UnjoinStructuralOpenings(ModelDataAnalyzerOld mda, List<ElementPair> openings)
        {
            // Splits each joined structural opening and concatenates all returned pairs; pairs
            // without sub-pairs are skipped. Any subtransaction handling is left to the caller.
            List<ElementPair> unjoinedPairs = new List<ElementPair>();
            if (!CollectionUtils.IsNullOrEmpty(openings))
            {
                foreach (var opening in openings)
                {
                    if (opening != null && !CollectionUtils.IsNullOrEmpty(opening.SubElementPairs))
                    {
                        var unjoined = UnjoinStructuralOpening(mda, opening);
                        if (!CollectionUtils.IsNullOrEmpty(unjoined))
                        {
                            unjoinedPairs.AddRange(unjoined);
                        }
                    }
                }
            }

            return unjoinedPairs;
        }

        /// <summary>
        ///     Разделяет переданное объединеие деления
        /// </summary>
        /// <param name="mda">Анализатор данных модели</param>
        /// <param name="joinedPair">Пара-объединение для разделения</param>
        /// <returns>Необъявленная перменная (деления созданного/ых объединения/ий)</returns>
        public static List<ElementPair> UnjoinStructuralOpening(ModelDataAnalyzerOld mda, ElementPair joinedPair)
        {
            // Deletes the joined structural opening and re-inserts its members, using each
            // member's own family type when it can be found and the joined instance's type
            // otherwise. The joined pair is always returned marked Delete once this point is
            // reached.
            List<ElementPair> unjoinedPairs = new List<ElementPair>();
            if (joinedPair != null)
            {
                if (!CollectionUtils.IsNullOrEmpty(joinedPair.SubElementPairs))
                {
                    try
                    {
                        // The type is read before deletion so it remains available as the
                        // fallback; an element that is not a FamilyInstance throws here and the
                        // method returns an empty list.
                        var parentFamilySymbol = (joinedPair.oElement as FamilyInstance).Symbol;

                        #region Removing Joining Elements

                        try
                        {
                            if (joinedPair.oElement != null && joinedPair.oElement.Id != ElementId.InvalidElementId)
                            {
                                // The element reference is cleared only when the deletion reports
                                // deleted ids.
                                if (!CollectionUtils.IsNullOrEmpty(DocumentUtils.DeleteElement(joinedPair.oElement)))
                                {
                                    joinedPair.oElement = null;
                                }

                                mda.DocManager.DocH.RegenerateDocument();
                            }
                        }
                        catch { }

                        #endregion

                        // Unlike UnjoinOpening, the joined pair is marked Delete and returned
                        // before any member is re-inserted, whatever happens to the members.
                        joinedPair.PairStateType = ElementChangeType.Delete;
                        unjoinedPairs.Add(joinedPair);

                        List<ElementPair> pairsToUpdate = new List<ElementPair>();
                        foreach (var subPair in joinedPair.SubElementPairs)
                        {
                            if (subPair.PairStateType == ElementChangeType.Delete)
                            {
                                unjoinedPairs.Add(subPair);
                            }
                            else
                            {
                                subPair.PairStateType = ElementChangeType.Add;
                                pairsToUpdate.Add(subPair);
                            }
                        }

                        if (!CollectionUtils.IsNullOrEmptyIList(pairsToUpdate) && !CollectionUtils.IsNullOrEmptyIList(pairsToUpdate))
                        {
                            foreach (var updPair in pairsToUpdate)
                            {
                                // FamilyAndType is read as family, a colon, then type. "Opening :
                                // 200x300" gives family "Opening" and type "200x300"; a value
                                // without a colon throws, and the catch ends the loop over the
                                // remaining members.
                                string[] symSplit = updPair.FamilyAndType.Split(':');
                                FamilySymbol currSymbol = CollectorUtils.GetFamilySymbolBySymbolNameAndFamilyName(mda.DocManager.DocH.CurrentProjectDocument, symSplit[1].Trim(), symSplit[0].Trim());

                                ElementChangeTypeResult result = ElementChangeTypeResult.None;
                                // When no type with those names exists, the joined instance's type
                                // is used instead.
                                updPair.InsertUpdateStructuralOpening(mda, currSymbol ?? parentFamilySymbol, ref result);
                                if (updPair.oElement != null && updPair.PairStateType == ElementChangeType.None)
                                {
                                    unjoinedPairs.Add(updPair);
                                }
                            }
                        }

                        // The sub-pairs are detached only after every member was processed; an
                        // exception earlier leaves them attached.
                        joinedPair.SubElementPairs = null;
                    }
                    catch { }
                }
            }

            return unjoinedPairs;
        }
        #endregion

        #region OpeningJoinServices
        /// <summary>
        /// Returns the smallest gap between the offset rectangle and the bare rectangle, measured
        /// along the plane axes at both the min and the max corner. It returns 0 when any input is
        /// null or the calculation throws.
        /// </summary>
        private static double GetMinCutOffset(XYZ minCut, XYZ maxCut, XYZ minWoCut, XYZ maxWoCut, Plane plane)
        {
            try
            {
                if (minCut != null && maxCut != null && minWoCut != null && maxWoCut != null && plane != null)
                {
                    double min1 = Math.Abs(minCut.Subtract(minWoCut).DotProduct(plane.XVec));
                    double max1 = Math.Abs(minCut.Subtract(minWoCut).DotProduct(plane.YVec));
                    double min2 = Math.Abs(maxCut.Subtract(maxWoCut).DotProduct(plane.XVec));
                    double max2 = Math.Abs(maxCut.Subtract(maxWoCut).DotProduct(plane.YVec));

                    // Taking the minimum means that, with members of different cut offsets, the
                    // joined opening keeps the smallest one, and the wider cuts fall inside its
                    // enlarged body.
                    return new List<double>() { min1, max1, min2, max2 }.Min();
                }
            }
            catch { }

            return 0;
        }

        /// <summary>
        /// Finds the level from the point's elevation alone through LevelUtils and returns null
        /// when that call throws.
        /// </summary>
        private static Level GetGoodLevel(Document doc, List<Level> levels, XYZ point)
        {
            Level level = null;
            try
            {
                level = LevelUtils.GetLevelByElevation(point.Z, false, doc, true);
            }
            catch { }

            return level;
        }
        #endregion
    }
}
