/*
 * Builds and places opening family instances for a pair made of a cutting element and the host it
 * passes through: one path serves floors, ceilings and roofs, the other structural framing. Each
 * path first finds where the cutting element's geometry meets the host, then picks an insertion
 * point and face, then gets a family symbol by CurrentElementForm and creates a face-based
 * instance. When the host sits in a linked document, it converts the face to a link reference and
 * the point to main-document coordinates. The code then regenerates, moves the instance back onto
 * the target point, and writes size, depth, slope and rotation parameters. Exported pairs reuse
 * their stored point and dimensions instead of the calculated ones. Most steps swallow exceptions,
 * so a failing step ends its method silently with whatever was set so far.
 */
using System;
using System.Collections.Generic;
using EvmeVik.BimCore.Models.BimElement;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.CreateElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndForms;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Revit.Extentions.InsertElements;
using EvmeVik.Utilities;
using InsertElements = EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using Line = Autodesk.Revit.DB.Line;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair
{
    public partial class ElementPair : IPair
    {
        /// <summary>
        /// Wraps the cutting element and the host, and gives both the pair's PairGuid so each side
        /// can be matched back to this pair. OriginalId copies the host's integer id, and a failure
        /// while reading it is ignored.
        /// </summary>
        public ElementPair(Element pipe, ElementAndDocInstance host) : this()
        {
            CuttingElement = new CuttingElement(pipe);
            CuttingElement.PairGuid = PairGuid;
            HostElement = new HostElement(host.E, new DocumentInfo(host.Doc, host.DocInst));
            HostElement.PairGuid = PairGuid;
            try
            {
                HostElement.OriginalId = host.E.Id.IntegerValue;
            }
            catch {}
        }
        /// <summary>
        /// Same pairing as the other constructor, but both sides carry an explicit DocumentInfo.
        /// SetIsIfcElement runs only after CuttingElement and HostElement both exist, because it
        /// receives the whole pair.
        /// </summary>
        public ElementPair(Element pipe, DocumentInfo pipeDocument, Element host, DocumentInfo hostDocument) : this()
        {
            CuttingElement = new CuttingElement(pipe, pipeDocument);
            CuttingElement.PairGuid = PairGuid;
            HostElement = new HostElement(host, hostDocument);
            HostElement.PairGuid = PairGuid;
            ElementPairUtils.SetIsIfcElement(this);
            try
            {
                this.HostElement.OriginalId = host.Id.IntegerValue;
            }
            catch {}
        }
        /// <summary>
        /// Builds a pair with only a cutting element; HostElement is not set here and must be
        /// assigned before any placement method runs.
        /// </summary>
        public ElementPair(Element pipe) : this()
        {
            CuttingElement = new CuttingElement(pipe);
            CuttingElement.PairGuid = PairGuid;
        }

        /// <summary>
        /// Drops this pair's link to a placed opening, so oElement is null and Id holds -1.
        /// </summary>
        public void ResetOpening()
        {
            oElement = null;
            GUID = "";
            Id = -1;
        }

        public override bool Equals(object obj)
        {
            // An object that is not an IPair becomes null here, and the typed overload then
            // returns false.
            return this.Equals(obj as IPair);
        }

        public bool Equals(IPair other)
        {
            // Compares hash codes only, which come from PairGuid, so two pairs with the same
            // PairGuid are equal whatever their elements. A null other gives a null int?, and the
            // comparison is false.
            return GetHashCode() == other?.GetHashCode();
        }

        public override int GetHashCode()
        {
            return PairGuid.GetHashCode();
        }

        /// <summary>
        /// Floor, ceiling and roof path. It finds hit points and faces, settles one point and face,
        /// then places and sizes the opening. It needs exactly two hits, or an Exported status,
        /// before it does anything.
        /// </summary>
        private void AddOpeningInFloorCeilingRoof(UIApplication uiApp)
        {
            try
            {
                var intersectingFaces = new List<Face>();
                var intersectingPoints = new List<XYZ>();
                FindIntersectionPointAndFaces(uiApp, ref intersectingFaces, ref intersectingPoints);
                if ((intersectingPoints != null && intersectingPoints.Count == 2)
                    || OpeningStatus == OpeningType.Exported)
                {
                    // The first hit face gives the normal: a planar face uses FaceNormal, a
                    // cylindrical face uses its normal at UV (0,0), and any other face leaves the
                    // zero vector.
                    var insertionFace = intersectingFaces[0] as PlanarFace;
                    var insertionFaceNormal = new XYZ(0.0, 0.0, 0.0);
                    CylindricalFace cilindricFace = null;
                    if (insertionFace == null)
                    {
                        cilindricFace = intersectingFaces[0] as CylindricalFace;
                        if (cilindricFace != null)
                        {
                            insertionFaceNormal = cilindricFace.ComputeNormal(new UV());
                        }
                    }
                    if (insertionFace != null)
                    {
                        insertionFaceNormal = insertionFace.FaceNormal;
                    }
                    var neededFace = intersectingFaces[0];
                    // Start from the midpoint of the two hits. For example, z = 0 and z = 0.5 give
                    // z = 0.25. An exported pair with fewer hits starts from its stored inserted
                    // point.
                    var point2 = intersectingPoints.Count == 2 ? (intersectingPoints[0] + intersectingPoints[1]) / 2.0 : InsertedPoint.GetXYZ();
                    // May move point2 and switch neededFace through the ref arguments; its result
                    // is stored as FullIntersect.
                    this.FullIntersect = this.RecalculateInsertionPointAndFaceForNotFullIntersection(intersectingFaces,
                        intersectingPoints,
                        ref point2,
                        ref neededFace);
                    // Snaps the point onto the chosen face. If projection fails, the unprojected
                    // point is kept.
                    var pointProjected = neededFace.GetPointProjected(point2);
                    if (pointProjected != null)
                    {
                        point2 = pointProjected;
                    }

                    // May move point2 again and return a face. A planar returned face replaces the
                    // normal that the slope, rotation and SetRotateParameter use.
                    Face roofFloorFaceAndPoint =
                        CommonOpening.GetPointAndFaceForRoofFloor(intersectingFaces,intersectingPoints,ref point2);
                    if (roofFloorFaceAndPoint != null && roofFloorFaceAndPoint is PlanarFace)
                    {
                        insertionFaceNormal = (roofFloorFaceAndPoint as PlanarFace).FaceNormal;
                    }
                    // No symbol for the current shape means no opening is placed, and the method
                    // returns before any sizes are computed.
                    var oFamilySymbol = CutDocumentManager.GetOpeningSymbolByOpeningShape(uiApp.ActiveUIDocument.Document, CurrentElementForm);
                    if (oFamilySymbol == null)
                    {
                        return;
                    }
                    double object_height = 0;
                    double object_width = 0;
                    DimensionsAndShape.GetWH(this, out object_width, out object_height);
                    // An exported pair overrides every point calculated above with its stored
                    // point, so it is placed where it was placed before.
                    if (OpeningStatus == OpeningType.Exported)
                    {
                        point2 = InsertedPoint.GetXYZ();
                    }
                    // Records the final point before insertion, including for exported pairs.
                    this.CalculatedInsertPoint = new XYZPoint(point2);
                    var slopeVector = point2.GetSlopeVector(insertionFaceNormal);
                    // The chosen face goes in as insertionFace and the roof/floor face as
                    // neededFace. The horizontal delta is 0 on this path.
                    AddOpeningInFloorCeilingRoof(uiApp, point2, intersectingPoints, oFamilySymbol, neededFace,
                        object_width, object_height, 0.0, roofFloorFaceAndPoint, slopeVector);
                    // Runs after insertion because it reads and writes parameters of the new
                    // oElement.
                    SetRotateParameter(this, insertionFaceNormal);
                }
            }
            catch {}
        }

        /// <summary>
        /// Creates the instance, aligns and moves it, then sets sizes and depth. A face with a
        /// reference uses the reference overload; if neededFace is planar and a slope vector is
        /// given, the instance is turned so its facing points along the slope.
        /// </summary>
        private void AddOpeningInFloorCeilingRoof(UIApplication uiApp,XYZ point, List<XYZ> intersectingPoints,FamilySymbol oFamilySymbol,Face insertionFace,
            double object_width, double object_height, double horizontal_delta,Face neededFace = null,XYZ slopeUpVector = null)
        {
            XYZ empty = new XYZ(0.0, 0.0, 0.0);
            // Read before the instance exists, and later written to the opening's depth parameter.
            double hostThickness = HostObjectUtilities.GetHostThickness(HostElement.oElement);
            // Always the insertion face's normal, even when neededFace supplies the reference; the
            // depth calculation at the end uses it.
            XYZ faceNormal = insertionFace.GetNormal();
            Reference faceRefernce = insertionFace.Reference;
            if (neededFace != null)
            {
                faceRefernce = neededFace.Reference;
            }
            // Linked host: the face reference becomes a link reference through the link instance,
            // and the point is moved into main-document coordinates. The link branch always uses
            // insertionFace's reference, not neededFace's.
            if (HostElement != null
                && HostElement.DocInfo != null 
                && HostElement.DocInfo.LinkDocInst != null)
            {
                var linkReference = insertionFace.Reference.CreateLinkReference(HostElement.DocInfo.LinkDocInst as RevitLinkInstance);
                point = HostElement.DocInfo.OfPointInMainDocument(point, false);
                this.oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document, linkReference, point, empty, oFamilySymbol);
            }
            else if (faceRefernce == null)
            {
                // With no reference available, the face overload is used, and no slope rotation
                // follows.
                this.oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document, insertionFace, point, empty, oFamilySymbol);
            }
            else
            {
                // Stays zero when neededFace is null or not planar, because the failed cast throws
                // inside the try.
                XYZ normal = XYZ.Zero;
                try
                {
                    normal = (neededFace as PlanarFace).FaceNormal;
                }
                catch { }
                this.oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document, faceRefernce, point, empty, oFamilySymbol);
                // Regeneration lets FacingOrientation reflect the placed instance before the angle
                // is measured.
                uiApp.ActiveUIDocument.Document.RegenerateDocument();
                try
                {
                    if (neededFace != null && neededFace is PlanarFace && slopeUpVector != null)
                    {
                        uiApp.ActiveUIDocument.Document.RegenerateDocument();
                        Line geometryLine = LineUtils.NewLineUnbound(point, normal);
                        // Angle from the current facing to the slope vector, measured in the plane
                        // of the face normal. Rotating by it about the axis through the point
                        // along that normal turns the facing onto the slope direction.
                        double radAngle = (this.oElement as FamilyInstance).FacingOrientation.AngleOnPlaneTo(slopeUpVector, normal);
                        ElementTransformUtils.RotateElement(uiApp.ActiveUIDocument.Document, this.oElement.Id, geometryLine, radAngle);
                    }
                }
                catch { }
            }
            uiApp.ActiveUIDocument.Document.RegenerateDocument();
            // Placement or rotation can shift the location point. If it ends up more than 0.001
            // (Revit internal feet) from the target, the instance is moved back. For example,
            // placed at (1,0,0) with target (1,0,0.01), it moves by (0,0,0.01).
            if ((this.oElement as FamilyInstance).Location != null && (this.oElement as FamilyInstance).Location is LocationPoint)
            {
                XYZ point2 = ((this.oElement as FamilyInstance).Location as LocationPoint).Point;
                if(point2.DistanceTo(point) > 0.001)
                {
                    XYZ translationVector = point - point2;
                    ElementTransformUtils.MoveElement(uiApp.ActiveUIDocument.Document, this.oElement.Id, translationVector);
                }
            }
            
            this.SetOpeningDimmensionsAndParametersInFloorCeilingRoof(object_width, object_height, horizontal_delta,hostThickness);
            this.CalculateAndSetDepthForNotFullInterference(point, faceNormal);
        }

        /// <summary>
        /// Writes opening sizes by CurrentElementForm. Exported pairs copy InsertedDimentions;
        /// others compute from GetWH half sizes and store the result in InsertedDimentions for
        /// later reuse. Other shapes get no size, only depth.
        /// </summary>
        private void SetOpeningDimmensionsAndParametersInFloorCeilingRoof (double object_width, double object_height, double horizontal_delta, double hostThicness)
        {
            switch (this.CurrentElementForm)
            {
                case OpeningShape.Round:
                {
                    Parameter oParameter = this.oElement.GetParameter(GlobalParametersOpenings.D_ParameterName);
                    if (oParameter != null 
                        && oParameter.StorageType == StorageType.Double)
                    {
                        if(this.OpeningStatus == OpeningType.Exported)
                        {
                            // Exported pairs must already hold InsertedDimentions; it is not
                            // created on this branch.
                            oParameter.Set(this.InsertedDimentions.HeightOrOuterDiameter);
                        }
                        else
                        {
                            // A round opening for a rectangular element takes twice the larger
                            // half size as its diameter; GetWH gives half the element's diagonal
                            // for both. For example, width 0.3 and height 0.4 give 0.5.
                            double valueToSet = this.ElementForm == OpeningShape.Rectangle ? Math.Max(object_width, object_height) * 2.0 : this.Dimentions.ActualHeightOrOuterDiameter;
                            oParameter.Set(valueToSet);
                            if (this.InsertedDimentions == null)
                            {
                                this.InsertedDimentions = new DimensionsInfo();
                            }
                            this.InsertedDimentions.HeightOrOuterDiameter = valueToSet;
                        }
                    }
                    break;
                }
                case OpeningShape.Rectangle:
                {
                    if (ElementForm == OpeningShape.Round)
                    {
                        // A round cutting element gives a square rectangular opening, both sides
                        // taken from the height.
                        object_width = object_height;
                    }
                    Parameter parameter = this.oElement.GetParameter(GlobalParametersOpenings.b_ParameterName);
                    if (parameter != null
                        && parameter.StorageType == StorageType.Double
                        && !parameter.IsReadOnly)
                    {
                        if (this.OpeningStatus == OpeningType.Exported)
                        {
                            parameter.Set(this.InsertedDimentions.WidthOrInnerDiameter);
                        }
                        else
                        {
                            // The half width doubled plus the horizontal delta, e.g. 0.25 with
                            // delta 0.1 gives 0.6. The delta is 0 on the floor path.
                            double valueToSet = object_width * 2.0 + horizontal_delta;
                            parameter.Set(valueToSet);
                            if (this.InsertedDimentions == null)
                            {
                                this.InsertedDimentions = new DimensionsInfo();
                            }
                            this.InsertedDimentions.WidthOrInnerDiameter = valueToSet;
                        }
                        
                    }
                    Parameter parameter2 = this.oElement.GetParameter(GlobalParametersOpenings.h_ParameterName);
                    if (parameter2 != null 
                        && parameter2.StorageType == StorageType.Double
                        && !parameter2.IsReadOnly)
                    {
                        if (this.OpeningStatus == OpeningType.Exported)
                        {
                            parameter2.Set(this.InsertedDimentions.HeightOrOuterDiameter);
                        }
                        else
                        {
                            // Same rule for height, e.g. 0.2 with delta 0 gives 0.4.
                            double valueToSet = object_height * 2.0 + horizontal_delta;
                            parameter2.Set(valueToSet);
                            if (this.InsertedDimentions == null)
                            {
                                this.InsertedDimentions = new DimensionsInfo();
                            }
                            this.InsertedDimentions.HeightOrOuterDiameter = valueToSet;
                        }
                    }
                    break;
                }
            }
            // Depth is the host thickness for every shape; a missing parameter is skipped through
            // the null-conditional call.
            this.oElement.GetMultiLanguageParameter(GlobalParametersOpenings.ParameterName_Depth)?.Set(hostThicness);
        }

        /// <summary>
        /// Writes the slope first. On a sloped face it writes the Rotate parameter from the pair's
        /// WidthVector, or from the MEP curve's width vector when the pair has no width and height
        /// vectors. On a flat face it calls CorrectRotationForOpeningIfNeeded instead. It then
        /// regenerates. A null pair or missing opening does nothing, and errors are swallowed.
        /// </summary>
        public static void SetRotateParameter(ElementPair oElementPair, XYZ faceNormal)
        {
            try
            {
                if (oElementPair != null
                    && oElementPair.oElement != null)
                {
                    try
                    {
                        // SetSlope both writes the slope parameter and returns it, so the slope is
                        // written even when the rotation branch then does nothing.
                        if (!DoubleUtilities.IsDoublesEqual(SetSlope(oElementPair.oElement, faceNormal), 0.0))
                        {
                            if (oElementPair.WidthVector != null && oElementPair.HeightVector != null)
                            {
                                try
                                {
                                    double d_ParameterRotate = 0.0;
                                    d_ParameterRotate =
                                        CommonOpening.GetFamilyRotateAngle(oElementPair.WidthVector.GetXYZ(),
                                            oElementPair.oElement as FamilyInstance);
                                    oElementPair.oElement.SetParameterValue(GlobalParametersOpenings.ParameterName_Rotate, d_ParameterRotate);
                                }
                                catch {}
                            }
                            else if (oElementPair.CuttingElement.oElement != null &&
                                     oElementPair.CuttingElement.oElement is MEPCurve)
                            {
                                InsertElements.MepCurveWHVectors mepCurveWh = InsertElements.MepCurveWidthHeightVectors.GetMepCurveWHVectors(oElementPair.CuttingElement.oElement as MEPCurve);
                                if (mepCurveWh != null)
                                {
                                    double d_ParameterRotate =
                                    CommonOpening.GetFamilyRotateAngle(mepCurveWh.WidthVector,
                                        oElementPair.oElement as FamilyInstance);
                                    oElementPair.oElement.SetParameterValue(
                                        GlobalParametersOpenings.ParameterName_Rotate,
                                        d_ParameterRotate);
                                }
                            }
                        }
                        else
                        {
                            oElementPair.CorrectRotationForOpeningIfNeeded();
                        }
                        oElementPair.oElement.Document.Regenerate();
                    }
                    catch{}
                }
            }
            catch{}
        }
        /// <summary>
        /// Returns the face's tilt from vertical in radians, folded to the range 0 to π/2, and
        /// stores it on the element.
        /// </summary>
        public static double SetSlope(Element element, XYZ faceNormal)
        {
            // AngleTo gives a value from 0 to π, and a normal pointing down is measured from -Z
            // instead. So a normal pointing straight down, (0,0,-1), gives a slope of 0, and a
            // normal tilted 30° from vertical, up or down, gives π/6 ≈ 0.524.
            double xyzAngle = faceNormal.AngleTo(XYZ.BasisZ);
            xyzAngle = Math.Abs(xyzAngle);
            xyzAngle = Math.Min(xyzAngle, Math.PI - xyzAngle);
            element.SetParameterValue(GlobalParametersOpenings.ParameterName_Slope, xyzAngle);
            return xyzAngle;
        }
        /// <summary>
        /// Framing path. A cutting line collinear with the beam's location line gets no opening.
        /// Otherwise it needs exactly two hit points and two hit faces.
        /// </summary>
        public void AddOpeningInStructuralFraming(UIApplication uiApp)
        {


            try
            {
                Line cuvenyLocation = this.CuttingElement.LocationLine.GetGeometryLine();
                if (!BeamUtils.CheckLocationLineColinearityWithBeamLocationLine(cuvenyLocation, HostElement.oElement))
                {
                    List<XYZ> intersectingPoints = new List<XYZ>();
                    List<Tuple<Face, Transform>> intersectingFaces = new List<Tuple<Face, Transform>>();
                    BeamUtils.GetOuterIntersectionDataFromBeam(uiApp, HostElement.oElement, cuvenyLocation, ref intersectingPoints, ref intersectingFaces);
                    // With no hits, or only one hit each, such as a line stopping inside the beam,
                    // the line is lengthened by 33 at both ends and the search is repeated once.
                    if ((intersectingPoints.IsNullOrEmptyIList() && intersectingFaces.IsNullOrEmptyIList())
                        || (intersectingPoints.Count == 1 && intersectingFaces.Count == 1))
                    {
                        cuvenyLocation = cuvenyLocation.LengthenLine(33, 33);
                        BeamUtils.GetOuterIntersectionDataFromBeam(uiApp, HostElement.oElement, cuvenyLocation, ref intersectingPoints, ref intersectingFaces);
                    }
                    if (intersectingPoints != null && intersectingPoints.Count == 2 && intersectingFaces != null && intersectingFaces.Count == 2)
                    {
                        this.AddOpeningInStructuralFraming(uiApp, intersectingPoints, intersectingFaces, false);
                    }
                }
            }
            catch{}
        }
        /// <summary>
        /// Computes sizes and offsets, picks the shape's symbol, and inserts on the first hit face
        /// at the first hit point, or at the stored point for exported pairs. It then sizes the
        /// opening and corrects its position with the transition vector. With dummyCalulate true it
        /// skips insertion and works on whatever oElement already holds.
        /// </summary>
        private void AddOpeningInStructuralFraming(UIApplication uiApp, List<XYZ> intersectingPoints, List<Tuple<Face, Transform>> intersectingFaces, bool dummyCalulate = false)
        {


            try
            {
                XYZ faceTransitionVector = null;
                double hostThickness = 0.0;
                double object_width = 0.0;
                double object_height = 0.0;
                double horizontal_d = 0.0;
                double vertical_d = 0.0;
                double horizontal_delta = 0.0;
                this.PrecalculateInitialDimmensionsData(uiApp,intersectingPoints,intersectingFaces,ref faceTransitionVector,ref object_width,ref object_height,ref hostThickness,ref horizontal_d,ref vertical_d,ref horizontal_delta);
                // Can widen a round opening from the precalculated offsets before the symbol is
                // fetched.
                DefineIfRoundOpeningShouldBeReplacedByRectangular(horizontal_delta, vertical_d,ref object_width);
                FamilySymbol oFamilySymbol = CutDocumentManager.GetOpeningSymbolByOpeningShape(uiApp.ActiveUIDocument.Document, this.CurrentElementForm);
                if (oFamilySymbol != null)
                {
                    XYZ insertionPoint = intersectingPoints[0];
                    if (this.OpeningStatus == OpeningType.Exported)
                    {
                        insertionPoint = this.InsertedPoint.GetXYZ();
                    }
                    this.CalculatedInsertPoint = new XYZPoint(insertionPoint);
                    if (!dummyCalulate)
                    {
                        this.oElement = this.InsertOpeningFaceBasedOpening(uiApp, intersectingFaces[0].Item1, oFamilySymbol, insertionPoint, faceTransitionVector);
                    }
                    // A failed insertion leaves oElement null, so sizing and position correction
                    // are skipped.
                    if (this.oElement != null)
                    {
                        this.SetOpeningDimmensionsInFraming(object_width, object_height, vertical_d, horizontal_delta, hostThickness);
                        this.CorrectOpeningsPossition(uiApp, faceTransitionVector);
                    }
                }
            }
            catch{}
        }

        /// <summary>
        /// Creates and returns the instance without assigning this.oElement, which the caller does.
        /// A linked host gets a link reference and a transformed point; otherwise the face's
        /// reference, or the face itself when it has none. It regenerates before returning.
        /// </summary>
        private FamilyInstance InsertOpeningFaceBasedOpening(UIApplication uiApp, Face face,FamilySymbol oFamilySymbol,XYZ insertionPoint,XYZ transitionVector)
        {
            FamilyInstance oElement = null;
            XYZ empty = new XYZ(0.0, 0.0, 0.0);
            if (this.HostElement != null
                && this.HostElement.DocInfo != null
                && this.HostElement.DocInfo.LinkDocInst != null)
            {
                Reference linkReference = face.Reference.CreateLinkReference(this.HostElement.DocInfo.LinkDocInst as RevitLinkInstance);
                insertionPoint = this.HostElement.DocInfo.OfPointInMainDocument(insertionPoint, false);
                oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document, linkReference, insertionPoint, empty, oFamilySymbol);
            }
            else
            {
                Reference faceReference = face.Reference;

                if (faceReference == null)
                {
                    oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document, face, insertionPoint, empty, oFamilySymbol);
                }
                else
                {
                    oElement = ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance(uiApp.ActiveUIDocument.Document, faceReference, insertionPoint, empty, oFamilySymbol);
                }
            }
            uiApp.ActiveUIDocument.Document.Regenerate();
            return oElement;
        }
        /// <summary>
        /// Derives the framing offsets. Two parallel planes pass through the base faces' top and
        /// bottom points, and the host thickness is the distance from the first hit to its
        /// projection on the bottom plane. The transition vector runs from the first hit to the
        /// hits' midpoint projected onto the top plane. horizontal_d is the hits' plan distance and
        /// vertical_d is their height difference. If the top or bottom point is missing, every
        /// output keeps the caller's value.
        /// </summary>
        private void PrecalculateInitialDimmensionsData(UIApplication uiApp, List<XYZ> intersectingPoints, List<Tuple<Face, Transform>> intersectingFaces, ref XYZ transitionVector,ref double object_width,ref double object_height,ref double hostThickness,ref double horizontal_d,ref double vertical_d,ref double horizontal_delta)
        {
            XYZ oTopIntPoint = intersectingPoints[0];
            XYZ oBotIntPoint = intersectingPoints[1];
            
            XYZ insertionFaceNormal = null;
            XYZ baseFaceTopPoint = null;
            XYZ baseFaceBottomPoint = null;
            CommonOpening.ExtractTopBottomFacesForPlaneCreation( intersectingFaces,  ref  insertionFaceNormal,  ref baseFaceTopPoint,  ref baseFaceBottomPoint);
            if (baseFaceTopPoint != null && baseFaceBottomPoint!=null)
            {
                try
                {
                    Plane oPlaneUP = EvmeVik.Geometry.PlaneUtils.NewPlane(insertionFaceNormal, baseFaceTopPoint);

                    Plane oPlaneDown = EvmeVik.Geometry.PlaneUtils.NewPlane(insertionFaceNormal, baseFaceBottomPoint);
                    
                    if (oPlaneDown != null)
                    {
                        XYZ oTopIntPointProjection = ProjectionUtils.PointProjectionOnPlane(oPlaneDown, intersectingPoints[0]);
                    
                        if (oTopIntPointProjection != null)
                        {
                            XYZ  oPointMiddle= ProjectionUtils.PointProjectionOnPlane(oPlaneUP, EvmeVik.Geometry.PointUtils.GetMiddlePoint(oTopIntPoint,oBotIntPoint));
                            // The transition vector stays null when that midpoint lies within
                            // 0.001 of the first hit.
                            if (oPointMiddle != null 
                                && oPointMiddle.DistanceTo(oTopIntPoint) > 0.001)
                            {
                                transitionVector = oPointMiddle - oTopIntPoint;
                            }
                            hostThickness = oTopIntPointProjection.DistanceTo(oTopIntPoint);
                            object_height = 0.0;
                            object_width = 0.0;
                            DimensionsAndShape.GetWH(this, out object_width, out object_height);
                            // Rotates local copies only; the hits list keeps the original points.
                            this.RotatePointsOfIntersectionIfNormalOfPlaneIsRotated(HostElement.oElement,ref oTopIntPoint,ref oBotIntPoint,insertionFaceNormal);
                            XYZ oPoint_UP_h2 = new XYZ(oTopIntPoint.X, oTopIntPoint.Y, 0.0);
                            XYZ oPoint_DOWN_h2 = new XYZ(oBotIntPoint.X, oBotIntPoint.Y, 0.0);
                            horizontal_d =oPoint_UP_h2.DistanceTo(oPoint_DOWN_h2);
                            oPoint_UP_h2 = new XYZ(0.0, 0.0, oTopIntPoint.Z);
                            oPoint_DOWN_h2 = new XYZ(0.0, 0.0, oBotIntPoint.Z);
                            vertical_d = oPoint_UP_h2.DistanceTo(oPoint_DOWN_h2);
                            horizontal_delta = 0.0;
                            // The plan run beyond the thickness, e.g. horizontal_d 0.5 and
                            // thickness 0.3 give sqrt(0.25 - 0.09) = 0.4. It stays 0 unless
                            // horizontal_d exceeds the thickness by more than 0.001.
                            if (horizontal_d - hostThickness > 0.001)
                            {
                                horizontal_delta = Math.Sqrt(Math.Pow(horizontal_d, 2.0) - Math.Pow(hostThickness, 2.0));
                            }
                        }
                    }
                }
                catch
                {
                    
                }
            }
        }
        /// <summary>
        /// The angle is between the face normal and its horizontal projection, e.g. 10° for a
        /// normal tilted 10° out of plan. Above 0.0001 rad, both points rotate by that angle about
        /// their midpoint around the beam's location-line direction. A horizontal normal leaves
        /// them unchanged.
        /// </summary>
        private void RotatePointsOfIntersectionIfNormalOfPlaneIsRotated( Element beam,ref XYZ l0,ref XYZ l1, XYZ insertionFaceNormal)
        {
            var faceNormalProj = new XYZ(insertionFaceNormal.X, insertionFaceNormal.Y, 0);
            double angle = insertionFaceNormal.AngleTo(faceNormalProj);
            if(angle > 0.0001)
            {
                XYZ midPoint = EvmeVik.Geometry.PointUtils.GetMiddlePoint(l0, l1);
                XYZ xTransformDirection =   BeamUtils.GetBeamLocationLineVector(beam);
                l0 = l0.GetPointRotated( midPoint, xTransformDirection,angle);
                l1 = l1.GetPointRotated(midPoint, xTransformDirection, angle);
            }
        }
        /// <summary>
        /// When either offset exceeds 0.001 and the opening is round, the half width becomes half
        /// the outer diameter, e.g. diameter 0.4 gives 0.2. Otherwise the width is left as it is.
        /// </summary>
        private void DefineIfRoundOpeningShouldBeReplacedByRectangular(double horizontal_delta,double vertical_d,ref double object_width)
        {
            if (horizontal_delta > 0.001 || vertical_d > 0.001)
            {
                if (this.CurrentElementForm == OpeningShape.Round && this.CurrentElementForm == OpeningShape.Round)
                {
                    object_width = this.Dimentions.ActualHeightOrOuterDiameter / 2.0;
                }
            }
        }
 
   
    }
}
