/*
 * Wraps an element that framing is placed on, together with its parent host object, its document
 * and a set of frame vectors (normal, location direction, up). Both constructors fill these fields
 * and then call the static SetSmartViewElementMainVectors. When a parent host with a usable normal
 * exists, the vectors come lazily from that host through the Fv getter. Otherwise they are derived
 * from the element's own kind: reinforcement, family instance, stairs, railing or location line.
 * The query methods then use the host and vectors to pick an analysis face, test categories,
 * measure slope and gather merged part hosts.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using EvmeVik.CollectionExtensions;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.PartUtilities;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.Analyzers;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;
using Architecture = Autodesk.Revit.DB.Architecture;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

public class FramingHost
{
    /// <summary>
    /// Backing field for Fv, either assigned explicitly or built on first read from ParentHost.
    /// </summary>
    private FrameVectors _fv;

    /// <summary>
    ///     Helper constractor for adsorption special elements without parent host
    /// </summary>
    /// <param name="frameHost"></param>
    public FramingHost(Element frameHost)
    {
        // ParentHost must be resolved before the vector setup below, because that setup checks it
        // first to decide whether to derive vectors itself.
        ParentHost = frameHost.GetParentHostObject();
        DirectFrameHost = frameHost;
        Document = frameHost.Document;
        UniqueId = DirectFrameHost.UniqueId;
        SetSmartViewElementMainVectors(this, Document);
    }

    /// <summary>
    ///     Конструктор для AdsorbedAnalizerTruss
    /// </summary>
    /// <param name="frameHost"></param>
    public FramingHost(Truss frameHost)
    {
        DirectFrameHost = frameHost;
        Document = frameHost.Document;
        UniqueId = DirectFrameHost.UniqueId;

        // The normal is the horizontal perpendicular to the location line, e.g. a location
        // direction of (1,0,0) crossed with Z gives (0,-1,0).
        var elementLocationVector = frameHost.GetVectorOfElementLocationLine().Normalize();
        var elementDirectVector = elementLocationVector.CrossProduct(XYZ.BasisZ).Normalize();

        _fv = new FrameVectors(
            FrameVectorBase.Create(elementDirectVector, elementLocationVector, XYZ.BasisZ));

        SetSmartViewElementMainVectors(this, Document);
    }

    /// <summary>
    ///     Smart view frame host. wall/floor etc.
    /// </summary>
    public Element DirectFrameHost { get; set; }

    /// <summary>
    ///     Parent host of the Smart view frame host.
    /// </summary>
    public HostObject ParentHost { get; set; }

    /// <summary>
    ///     Соотносим хост фрейма с хост хостом
    /// </summary>
    /// <returns></returns>
    public Element GetParentHostOrMainElement()
    {
        // Prefers the parent host, so callers only get the framed element itself when no parent
        // host was found.
        return ParentHost ?? DirectFrameHost;
    }

    /// <summary>
    ///     The document of the Smart view frame host.
    /// </summary>
    public Document Document { get; set; }

    /// <summary>
    ///     Framing vector. Normal(perp to wall frame), Location vector, Surface up vector.
    /// </summary>
    public FrameVectors Fv
    {
        get
        {
            // Reading Fv never returns null, since a missing value is replaced with vectors built
            // from ParentHost; ParentHost is the object passed even when it is null.
            if (_fv == null)
                _fv = new FrameVectors(ParentHost);
            return _fv;
        }
        set => _fv = value;
    }

    public string UniqueId { get; set; }

    /// <summary>
    ///     Determine host broz planar face for analysis.
    /// </summary>
    /// <param name="useCurrentLayerCenter"></param>
    /// <param name="currentLayerFrame"></param>
    /// <returns></returns>
    public Face GetFaceForOpeningAnalysis(
        bool useCurrentLayerCenter = false,
        Plane currentLayerFrame = null)
    {
        // Host objects are analysed through their parent host's geometry, while any other element
        // falls back to its own largest face along the frame normal.
        if (DirectFrameHost is HostObject)
        {
            if (useCurrentLayerCenter && currentLayerFrame != null)
            {
                // Cuts the parent host with the given layer plane; if no face results, the method
                // falls through to the default opening-analysis face.
                var bottomFace =
                    new ReintersectOnLayerByPlane()
                        .CutWithPlaneGetTopFace(ParentHost, currentLayerFrame);
                if (bottomFace != null)
                    return bottomFace;
            }

            // The `as` cast yields null when the opening-analysis face is not planar.
            return HostObjectUtilities
                .GetFaceForOpeningAnalysis(ParentHost, null) as PlanarFace;
        }

        return DirectFrameHost.GetBiggestFaceByDirection(Fv.Normal, true);
    }


    public bool IsPart()
    {
        return DirectFrameHost is Part;
    }


    public void GetAllPartMergedHosts()
    {
        if (!IsPart())
            return;

        if (DirectFrameHost is Part part)
            if (PartUtils.IsMergedPart(part))
            {
                GetMergedParentHostsWithoutMain();
            }
    }

    /// <summary>
    ///     Проверка, что текущий хост - Floor или Roof
    /// </summary>
    /// <returns></returns>
    public bool IsFloorRoof()
    {
        return ParentHost.IsElementOfCategory(BuiltInCategory.OST_Floors, BuiltInCategory.OST_Roofs);
    }


    /// <summary>
    ///     Проверка, что текущий хост - Wall
    /// </summary>
    /// <returns></returns>
    public bool IsWall()
    {
        return ParentHost.IsElementOfCategory(BuiltInCategory.OST_Walls);
    }


    public bool IsSlabShapeEditedAndFrameHorizontally()
    {
        return ParentHost.IsSlabShapeEditedAndFrameHorizontally();
    }


    public double GetFrameHostSlope()
    {
        try
        {
            // Compares the up vector with its own projection onto the XY plane (Z set to 0). Any
            // exception from the angle calculation is swallowed, and the method reports 0.
            return
                AngleUtils.GetRealAngle(PointUtils.GetXYZWithZ(Fv.BottomToTop, 0), Fv.BottomToTop);
        }
        catch
        {
            //ignored
        }

        return 0;
    }


    public List<Element> GetMergedParentHostsWithoutMain()
    {
        try
        {
            // Maps every merged part id to that part's host, keeps one entry per element id, and
            // drops the main ParentHost. Any exception yields an empty list instead of
            // propagating.
            return PartUtils.GetMergedParts(DirectFrameHost as Part)
                .Select(x =>
                    PartUtilities.GetPartsHost(Document.GetElement(x) as Part)).DistinctByExt(x => x.Id)
                .Where(x => x.Id != ParentHost.Id).ToList();
        }
        catch
        {
            //ignored
        }

        return new List<Element>();
    }

    public List<ElementId> GetMergedParentHostsWithoutMainInserts()
    {
        var result = new List<ElementId>();
        try
        {
            // Collects the insert ids of each additional merged host. If an exception occurs, the
            // ids gathered before it are still returned.
            var mergedParentHosts = GetMergedParentHostsWithoutMain();
            foreach (var parentHost in mergedParentHosts)
                result.AddRange(BaseProfileManager.GetHostObjectInserts(parentHost as HostObject, true));
        }
        catch
        {
            //ignored
        }

        return result;
    }

    public static void SetSmartViewElementMainVectors(FramingHost framingHost, Document doc)
    {
        // Derivation only runs when there is no parent host or no usable normal. Because of
        // short-circuiting, Fv is read, and so lazily built from ParentHost, only when ParentHost
        // is non-null.
        if (framingHost.ParentHost == null || framingHost.Fv == null || framingHost.Fv.Normal == null)
        {
            var frameHost = framingHost.DirectFrameHost;
            var elementDirectVector = XYZ.Zero;
            var elementLocationVector = XYZ.Zero;

            // Reinforcement elements get vectors from their own normal or, failing that, from the
            // element they are placed on.
            if (frameHost is PathReinforcement || frameHost is AreaReinforcement || frameHost is FabricSheet ||
                frameHost is Rebar ||
                frameHost is RebarInSystem)
            {
                var reinforcementAreas = frameHost as RebarInSystem;

                if (reinforcementAreas != null)
                {
                    var normVector = reinforcementAreas.Normal;
                    // A vertical normal would make the cross product with Z zero, so it is
                    // replaced by the Y axis. Z crossed with Y then gives (-1,0,0) as the location
                    // direction.
                    if (normVector.IsAlmostEqualTo(XYZ.BasisZ) || normVector.IsAlmostEqualTo(XYZ.BasisZ.Negate()))
                        normVector = XYZ.BasisY;

                    var frameVectors = FrameVectorBase.Create(normVector, XYZ.BasisZ.CrossProduct(normVector), XYZ.BasisZ);
                    framingHost.Fv = new FrameVectors(frameVectors);

                    return;
                }

                var realRebar = frameHost as Rebar;
                if (realRebar != null)
                {
                    // Same rule as for rebar in system: a normal of (0,1,0) yields a location
                    // direction of Z × Y = (-1,0,0).
                    var normVector = realRebar.GetRebarNormal();
                    if (normVector.IsAlmostEqualTo(XYZ.BasisZ) || normVector.IsAlmostEqualTo(XYZ.BasisZ.Negate()))
                        normVector = XYZ.BasisY;

                    var locationVector = XYZ.BasisZ.CrossProduct(normVector);
                    var frameVectors = FrameVectorBase.Create(normVector, locationVector, XYZ.BasisZ);
                    framingHost.Fv = new FrameVectors(frameVectors);
                    return;
                }

                // Area and path reinforcement are resolved through GetHost; a fabric sheet without
                // such a host is looked up by its HostId instead.
                var areasHost = frameHost.GetHost();
                if (areasHost == null)
                {
                    if (frameHost is FabricSheet fabricSheet)
                    {
                        var fabricSheetHostId = fabricSheet.HostId;
                        if (fabricSheetHostId != null)
                            areasHost = doc.GetElement(fabricSheetHostId);
                    }
                }

                if (areasHost != null)
                {
                    // Builds a full FramingHost for the host element, whose own constructor runs
                    // this same derivation, and adopts its vectors when they have a normal.
                    var analizerSvSubelementFrameHost = new FramingHost(areasHost);
                    if (analizerSvSubelementFrameHost.Fv != null && analizerSvSubelementFrameHost.Fv.Normal != null)
                    {
                        framingHost.Fv = analizerSvSubelementFrameHost.Fv;
                        return;
                    }

                    // When the host yields no normal, the later type checks run against the host
                    // element instead of the reinforcement.
                    frameHost = areasHost; //continue
                }
            }

            if (frameHost is FamilyInstance)
            {
                // Uses the facing direction as the normal. If facing is vertical, the cross
                // product with Z is near zero and hand orientation supplies the location direction
                // instead.
                elementDirectVector = (frameHost as FamilyInstance).FacingOrientation;
                elementLocationVector = XYZ.BasisZ.CrossProduct(elementDirectVector);
                if (elementLocationVector.IsAlmostEqualTo(XYZ.Zero, 1e-06))
                {
                    elementLocationVector = (frameHost as FamilyInstance).HandOrientation;
                    elementDirectVector = XYZ.BasisZ.CrossProduct(elementLocationVector);
                }
            }
            else if (frameHost is Stairs)
            {
                var stairsDependentElements = new ElementClassFilter(typeof(StairsRun));
                var stairsDependentElementIds = frameHost.GetDependentElements(stairsDependentElements);

                // Every run with a straight first path segment overwrites the vectors, so the last
                // such run decides the result.
                foreach (var stairsDependentElementId in stairsDependentElementIds)
                {
                    var stairsDependentElement = doc.GetElement(stairsDependentElementId);
                    if (stairsDependentElement is StairsRun stairsRun)
                    {
                        var realLine = stairsRun.GetStairsPath().FirstOrDefault() as Line;
                        if (realLine != null)
                        {
                            elementDirectVector = realLine.Direction;
                            elementLocationVector = XYZ.BasisZ.CrossProduct(elementDirectVector);
                        }
                    }
                }
            }

            else if (frameHost is Architecture.Railing || frameHost.GetVectorOfElementLocationLine().Normalize()
                         .IsZeroLength())
            {
                // This branch also catches non-railing elements whose location line vector is
                // zero, searching their dependent railings. As with stairs, the last railing with
                // a straight first path segment wins.
                var railingDependentElements = new ElementClassFilter(typeof(Architecture.Railing));
                var railingDependentElementIds = frameHost.GetDependentElements(railingDependentElements);

                foreach (var railingDependentElementId in railingDependentElementIds)
                {
                    var railingDependentElement = doc.GetElement(railingDependentElementId);
                    if (railingDependentElement is Architecture.Railing railing)
                    {
                        var realLine = railing.GetPath().FirstOrDefault() as Line;
                        if (realLine != null)
                        {
                            elementDirectVector = realLine.Direction;
                            elementLocationVector = XYZ.BasisZ.CrossProduct(elementDirectVector);
                        }
                    }
                }
            }
            else if (!frameHost.GetVectorOfElementLocationLine().Normalize().IsZeroLength())
            {
                // The location line gives the in-plane direction, and its cross product with Z
                // gives the horizontal normal.
                elementLocationVector = frameHost.GetVectorOfElementLocationLine().Normalize();
                elementDirectVector = elementLocationVector.CrossProduct(XYZ.BasisZ).Normalize();
            }

            // If no branch assigned them, both vectors are still XYZ.Zero when passed here.
            var hostVectors = FrameVectorBase
                .Create(elementDirectVector, elementLocationVector, XYZ.BasisZ);

            framingHost.Fv = new FrameVectors(hostVectors);
        }
    }
}
