/*
 * Refreshes and creates the detail, section and 3D views tied to framing hosts, and keeps their
 * crop boxes lined up with the framing. UpdateVirtualAssemblies handles one host at a time. It
 * deletes schedules, dimensions and tags, then removes or reconfigures views against the assembly
 * view configuration. Next it realigns crop boxes, adds missing views, and then applies
 * visibility, regenerates, dimensions, tags and places grid annotations. Every crop-box
 * realignment runs in a fixed order: rotate the viewer element, resize the crop box, then move it
 * so its centre matches the computed section box. Callout rotation needs its own transactions, so
 * the caller's open transaction is committed and restarted around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.ElementUtils;
using EvmeVik.Extensions;
using EvmeVik.Geometry;
using EvmeVik.Repository.Common;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Annotations;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.SmartViews;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Revit.FramingExtensions4D.Modelers;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Rotate;
using EvmeVik.Utilities;
using EvmeVik.Utilities.MathUtilities;
using AcMessageBox;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AssemblyViewScale = EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssemblyViewScale;


using static EvmeVik.CollectionExtensions.DocumentUtils;
using static EvmeVik.ElementUtils.DocumentUtils;
using static EvmeVik.ElementUtils.DocumentRefreshUtils;
using static EvmeVik.Geometry.LocationUtils;
using static EvmeVik.ElementUtils.ParameterUtilsAc;
using static EvmeVik.ElementUtils.ParameterUtilsAc.BuiltInParameterNames;
using static EvmeVik.ElementUtils.ViewUtils;
using static EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Rotate.ViewSectionRotation;
using static EvmeVik.Revit.FramingExtensions4D.Classes.Constants.LinkedFrameSOLIDSWithHostMarksConstants;
using static EvmeVik.Revit.FramingExtensions4D.Classes.UserControls.PartSwitcher.Utils.PartSwitcherUtilities;
using static EvmeVik.Revit.FramingExtensions4D.Classes.Views.PerspectiveViews.PerspectiveMakeshiftAssemblyCreator;
using static EvmeVik.Revit.FramingExtensions4D.Classes.Views.PerspectiveViews.PerspectiveViewManipulation;
using static EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.WorkShopSettingsHolder;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;

/// <summary>
/// Controller that brings existing host views into line with configuration and creates the views
/// that are missing; the base class supplies UiDoc, GroupedMakeshiftViews and
/// ElementForPersistance.
/// </summary>
public class DetailViewMakeshiftAssemblyUpdater : DetailViewMakeshiftAssemblyControllerBase
{
    private readonly DefaultWorkShopmanager _configuration;
    private readonly ISmartTags _taggingManager;
    /// <summary>
    /// Transaction passed on to dimensioning and tagging; it is stored only by the second
    /// constructor.
    /// </summary>
    private readonly Transaction _tr;
    private readonly UIApplication _uiApp;
    /// <summary>
    /// Passed unchanged to DimensionAndTagViews; false unless the caller says otherwise.
    /// </summary>
    private readonly bool _calledFromUpdate;
    private          ISmartDimensionsAvailableParameterFilters _documentParametersProvider;


    /// <summary>
    /// Sets only the configuration and parameter filters; the tagging manager, transaction and UI
    /// application stay null, so UpdateVirtualAssemblies would hand nulls on to dimensioning from
    /// an instance built this way.
    /// </summary>
    public DetailViewMakeshiftAssemblyUpdater(UIDocument uiDoc, DefaultWorkShopmanager configuration, ISmartDimensionsAvailableParameterFilters documentParametersProvider) : base(uiDoc)
    {
        _documentParametersProvider = documentParametersProvider;
        _configuration = configuration;
    }

    /// <summary>
    /// Full constructor; the base receives the active UI document of uiApp, so that document must
    /// be open.
    /// </summary>
    public DetailViewMakeshiftAssemblyUpdater(UIApplication uiApp, DefaultWorkShopmanager configuration, ISmartTags taggingManager, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParametersProvider, bool calledFromUpdate = false) : base(uiApp.ActiveUIDocument)
    {
        _configuration = configuration;
        _taggingManager = taggingManager;
        _tr = tr;
        _uiApp = uiApp;
        _calledFromUpdate = calledFromUpdate;
        _documentParametersProvider = documentParametersProvider;
    }

    /// <summary>
    /// Runs the whole update for each host in turn and returns Succeeded, Cancelled as soon as the
    /// user stops the progress bar, or Failed on any exception; hosts after a cancel or failure are
    /// not processed.
    /// </summary>
    public Result UpdateVirtualAssemblies(List<WallAndFrames> frameHosts)
    {
        // Records whether an outer progress bar is already open; if so, this call only writes
        // comments to it and leaves showing and hiding to its owner.
        var isUpdateProgressBarShown = Ac.ProgressBar.Progress.IsShown;

        try
        {
            if (!isUpdateProgressBarShown)
            {
                Ac.ProgressBar.Progress.Show(FramingLocalizationUtils.GetString("messageUpatingViews"), true);
                Ac.ProgressBar.Progress.ShowCancelButton();
            }

            var numberOfProcessedFrames = 0;
            // Purging runs once, before the loop, over the view groups supplied by the base class.
            new DetailViewMakeshiftAssemblyPurger(UiDoc.Document).PurgeViewsWithNoHost(GroupedMakeshiftViews);
            // The view configuration is assumed to be set; a null here throws inside the try and
            // gives Failed.
            var conf = _configuration.AssemblyViewsConfig!;
            
            foreach (var frameHost in frameHosts)
            {
                // Cancellation is checked between stages, so a cancel waits for the current stage
                // to finish.
                if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser)
                {
                    return Result.Cancelled;
                }

                if (!isUpdateProgressBarShown)
                {
                    // The counter is incremented before formatting, so it is 1-based: the third of
                    // five hosts shows 3 and 5.
                    Ac.ProgressBar.Progress.SetStatus(string.Format(FramingLocalizationUtils.GetString("messageUpdatingMultipleSectionViews"), ++numberOfProcessedFrames, frameHosts.Count));
                    Ac.ProgressBar.Progress.SetTitle($"{FramingLocalizationUtils.GetString("messageUpatingViews")}. {string.Format(FramingLocalizationUtils.GetString("globalMessagElementMark"), frameHost.FrameHost.DirectFrameHost.GetMark())}");
                }
                else
                {
                    Ac.ProgressBar.Progress.SetComment(string.Format(FramingLocalizationUtils.GetString("messageUpdatingMultipleSectionViews"), ++numberOfProcessedFrames, frameHosts.Count));
                }

                var host = frameHost.FrameHost;
                var allViewsOfHost = GetAllViewsOfHost(host.DirectFrameHost);
                // Maps each layer type to its frames; later steps use it to decide which
                // configured views should exist for this host.
                var fltFrames = UpdateAssembly.GetLayerTypeToFramesBinding(frameHost);
                
                if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser)
                {
                    return Result.Cancelled;
                }

                UpdateAssembly.DeleteSchedules(allViewsOfHost);

                UpdateAssembly.DeleteDimensionsAndTags(allViewsOfHost, UiDoc.Document);

                // The list is passed by ref because views are removed from it; kept views are
                // reconfigured and renamed through the callback, with ParentHost as the naming
                // element rather than DirectFrameHost.
                UpdateAssembly.DeleteNotNeededViewsUpdateExistingByConfig(ref allViewsOfHost, conf, fltFrames, UiDoc.Document, WorkshopViewType.FreeSectionView, null,
                    DetailViewMakeshiftAssemblyCreator.GetViewNamePrefix(host.DirectFrameHost),
                    (c, view, viewConfig, isUpdate) => SetViewByConfig(c, view, viewConfig, isUpdate, host.ParentHost));

                if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser)
                {
                    return Result.Cancelled;
                }

                // Realignment runs before missing views are added, so only pre-existing views are
                // rotated, resized and moved; new views are created directly with the computed
                // box.
                UpdateViewSectionBoxSizePossitionAndRotation(allViewsOfHost, _configuration, conf, host);

                // New views are appended to the same list, so the visibility, dimension and tag
                // steps below cover them too.
                CreateMissingViews(ref allViewsOfHost, conf, host, fltFrames);

                if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser)
                {
                    return Result.Cancelled;
                }

                // A host with no views skips all annotation work.
                if (allViewsOfHost.Any())
                {
                    UpdateAssembly.ApplyVisibilityForViews(new AssemblyAndFramesInAssembly(null, frameHost), conf, UiDoc.Document, allViewsOfHost);

                    // The document is regenerated after visibility changes and crop-box moves, so
                    // dimensions and tags are placed against the updated state.
                    RegenerateDocument(UiDoc.Document);

                    DetailViewMakeshiftAssemblyCreator.DimensionAndTagViews(frameHost, host, _configuration, _documentParametersProvider, allViewsOfHost, fltFrames, _taggingManager, _uiApp, _tr, _calledFromUpdate);

                    if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser)
                    {
                        return Result.Cancelled;
                    }

                    new GridAnnotationPlacer().PlaceGridAnnotations(host, allViewsOfHost, conf);
                }
            }

            return Result.Succeeded;
        }
        catch (Exception ex)
        {
            // Any exception reports failure, so callers can tell a failed update from a
            // completed one.
            return Result.Failed;
        }
        finally
        {
            // Hides the bar only if this call opened it and it is still shown, on every exit path
            // including Cancelled and Failed.
            if (Ac.ProgressBar.Progress.IsShown && !isUpdateProgressBarShown)
            {
                Ac.ProgressBar.Progress.Hide(true);
            }
        }
    }


    /// <summary>
    /// Realigns each view to its host. If one view throws, the exception is swallowed and the
    /// remaining views are still processed.
    /// </summary>
    private static void UpdateViewSectionBoxSizePossitionAndRotation(List<View> allViewsOfHost, DefaultWorkShopmanager conf, AssemblyViewConfig assemblyConfig, FramingHost framingHost)
    {
        foreach (var view in allViewsOfHost)
        {
            try
            {
                // The viewer element carries the crop box; rotation and moves are applied to it,
                // not to the view.
                var cropBoxElement = view.GetViewer();

                var viewParameters = conf.AssemblyViewsConfig.GetViewParameters(view);

                var neededSectionBox = DetailViewSectionBoxCalculator.GetViewSectionBox(assemblyConfig, viewParameters, framingHost, true);

                // Rotation comes first so the crop box basis matches the target before its size is
                // written. The move comes last because it reads the crop box centre left by the
                // rotation.
                UpdateRotation(framingHost, assemblyConfig, viewParameters, cropBoxElement, view);

                UpdateSize(view, neededSectionBox);

                UpdatePossition(assemblyConfig, viewParameters, framingHost, view, cropBoxElement);
            }
            catch (Exception e)
            {
            }
        }
    }

    /// <summary>
    /// Smart-view version of the realignment. It is public and takes the smart-view configuration.
    /// 3D ortho views get a section box instead of a rotated crop box.
    /// </summary>
    public static void UpdateSmartViewSectionBoxSizePositionAndRotation(List<View> allViewsOfHost, SmartViewsWorkShopmanager conf, SmartViewConfig assemblyConfig, FramingHost framingHost)
    {
        foreach (var view in allViewsOfHost)
        {
            try
            {
                var cropBoxElement = view.GetViewer();

                var viewParameters = conf.SmartViewsConfig.GetViewParameters(view);



                // The single host is wrapped in a list because the smart-view calculator works on
                // several hosts; the gabarits output is not used here.
                var neededSectionBox = DetailViewSectionBoxCalculator.GetViewSectionBoxSmartViews(assemblyConfig, viewParameters, new List<FramingHost> { framingHost }, out var gabarits, true, false);
                
                // 3D ortho views are bounded by an active section box and their crop box is hidden
                // and switched off, so no rotation or resize is applied.
                if (viewParameters.AssemblieViewType == RevitAssemblyViewType.TreeDOrtho)
                {
                    (view as View3D).SetSectionBox(neededSectionBox);
                    (view as View3D).IsSectionBoxActive=true;

                    view.CropBoxVisible = false;
                    view.CropBoxActive = false;
                }
                else
                {
                    if (framingHost.DirectFrameHost is Floor)
                    {
                        // The global host type is set before rotating because UpdateRotation reads
                        // GLOBAL_STATE.IsFloorRoof to treat floor and roof frames as walls. For a
                        // host that is neither a wall, a floor nor a roof, the previous global
                        // value remains.
                        GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.FloorFrame;
                    }

                    if (framingHost.DirectFrameHost is FootPrintRoof)
                    {
                        GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.RoofFrame;
                    }

                    if (framingHost.DirectFrameHost is Wall)
                    {
                        GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.WallFrame;
                    }

                    UpdateRotation(framingHost, assemblyConfig, viewParameters, cropBoxElement, view);

                    UpdateSize(view, neededSectionBox);
                }

                //move
                var viewSectionBoxNew = DetailViewSectionBoxCalculator.GetViewSectionBoxSmartViews(assemblyConfig, viewParameters, new List<FramingHost> { framingHost }, out gabarits, false, false);

                // Box centre in model coordinates: the midpoint of Min and Max after each is
                // mapped through the box transform.
                var centerOfRotationForSectionBoxNew = (viewSectionBoxNew.Transform.OfPoint(viewSectionBoxNew.Min) + viewSectionBoxNew.Transform.OfPoint(viewSectionBoxNew.Max)) / 2.0;

                var centerOfRotationForView = (view.CropBox.Transform.OfPoint(view.CropBox.Min) + view.CropBox.Transform.OfPoint(view.CropBox.Max)) / 2.0;

                var offsetForMove = centerOfRotationForSectionBoxNew - centerOfRotationForView;

                // The move runs for both branches, including 3D ortho views whose crop box is
                // inactive.
                ElementTransformUtils.MoveElement(cropBoxElement.Document, cropBoxElement.Id, offsetForMove);
            }
            catch (Exception e)
            {
            }
        }
    }

    /// <summary>
    /// Moves the crop box so its centre matches the centre of the needed section box. For example,
    /// with identity transforms, needed Min (0,0,0) and Max (10,4,2) give centre (5,2,1); a crop
    /// box centred at (3,2,1) is moved by (2,0,0).
    /// </summary>
    private static void UpdatePossition(IViewConfig assemblyConfig, IViewConfigItem viewParameters, FramingHost framingHost, View v, Element cropBoxElement)
    {
        // Requested with the flag false, unlike the sizing call in the caller, which passes true.
        var neededSectionBoxNew = DetailViewSectionBoxCalculator.GetViewSectionBox(assemblyConfig, viewParameters, framingHost, false);

        var centerOfRotationForSectionBoxNew = (neededSectionBoxNew.Transform.OfPoint(neededSectionBoxNew.Min) + neededSectionBoxNew.Transform.OfPoint(neededSectionBoxNew.Max)) / 2.0;

        var centerOfRotationForView = (v.CropBox.Transform.OfPoint(v.CropBox.Min) + v.CropBox.Transform.OfPoint(v.CropBox.Max)) / 2.0;

        var offsetForMove = centerOfRotationForSectionBoxNew - centerOfRotationForView;

        ElementTransformUtils.MoveElement(cropBoxElement.Document, cropBoxElement.Id, offsetForMove);
    }

    /// <summary>
    /// Writes the needed Min and Max into a clone of the crop box, so the crop box keeps its own
    /// transform and the values are taken as coordinates in that frame. Nothing is written when
    /// both corners already match within IsTwoPointsEqual.
    /// </summary>
    private static void UpdateSize(View v, BoundingBoxXYZ neededSectionBox)
    {
        var cropBox = v.CropBox.Clone();
        if (!cropBox.Min.IsTwoPointsEqual(neededSectionBox.Min) ||
            !cropBox.Max.IsTwoPointsEqual(neededSectionBox.Max))
        {
            cropBox.Min = neededSectionBox.Min;
            cropBox.Max = neededSectionBox.Max;
            v.CropBox = cropBox;
        }
    }

    /// <summary>
    /// Builds the target orientation from the host's Fv transform. It uses the flipped front-view
    /// transform when the configuration reverses front and back for this host, applies the floor
    /// and roof adjustment when the global host type calls for it, and then derives the view's own
    /// directions from its parameters.
    /// </summary>
    private static void UpdateRotation(FramingHost frameHost, IViewConfig assemblyConfig, IViewConfigItem viewParameters, Element cropBoxElement, View v)
    {
        var fv = frameHost.Fv;

        var transform = fv.ToTransform();

        if (assemblyConfig.GetReverseFrontBackViews(frameHost))
        {
            transform = fv.ToFlipedFrontViewTransform();
        }

        if (GLOBAL_STATE.IsFloorRoof())
        {
            DetailViewSectionBoxCalculator.GetFloorRoofVectorsAsWall(transform);
        }

        transform = DetailViewSectionBoxCalculator.GetNeededViewDirections(transform, viewParameters);

        // The crop box centre is the pivot, so rotation keeps the box where it is; any shift in
        // position is corrected afterwards by the move step.
        var middlePoint = v.CropBox.Transform.OfPoint(v.CropBox.Min).GetMiddlePoint(v.CropBox.Transform.OfPoint(v.CropBox.Max));

        // Rotates the viewer element from the crop box's current basis to the target basis.
        cropBoxElement.RotateToXYZPlane(
            v.CropBox.Transform.BasisX, v.CropBox.Transform.BasisY, v.CropBox.Transform.BasisZ,
            transform.BasisX, transform.BasisY, transform.BasisZ,
            middlePoint);
    }
    
    /// <summary>
    /// Creates a detail section for each configured item that should exist for free section views,
    /// has no equal view in the list yet, and is a section type. A null configuration or host
    /// creates nothing, and a failure on one item moves on to the next.
    /// </summary>
    public void CreateMissingViews(ref List<View> allViews, AssemblyViewConfig assemblyConfig, FramingHost framingHost, Dictionary<FrameLayerType, List<TotalFrame>> fltFrames)
    {
        try
        {
            if (assemblyConfig != null && framingHost != null)
            {
                foreach (var c in assemblyConfig.AssemblyViewConfigItems)
                {
                    try
                    {
                        var mainElementOfAssembly = framingHost.DirectFrameHost;

                        var viewNamePrefix = DetailViewMakeshiftAssemblyCreator.GetViewNamePrefix(mainElementOfAssembly);

                        if (c != null &&
                            (c.IsCreateViewOrCreateFreeView(WorkshopViewType.FreeSectionView)) && FrameAssemblyUtilities.IsCreateView(c, fltFrames, WorkshopViewType.FreeSectionView) &&
                            allViews.GetEqualView(c) == null &&
                                    c.AssemblieViewType.IsSectionView())
                        {
                            // The box is computed with the flag false, the same value
                            // UpdatePossition uses, so the new view starts at its final size and
                            // position.
                            var neededSectionBox = DetailViewSectionBoxCalculator.GetViewSectionBox(assemblyConfig, c, framingHost, false);

                            var detailViewType = DetailViewMakeshiftAssemblyUtils.GetDetailViewTypeId(framingHost.Document);

                            var newView = ViewSection.CreateDetail(framingHost.Document, detailViewType, neededSectionBox);

                            if (newView != null)
                            {
                                SetViewByConfig(c, newView, assemblyConfig, false, framingHost.DirectFrameHost);

                                // Adding the view to the list lets later checks in this loop and
                                // the caller's visibility and annotation steps see it.
                                allViews.Add(newView);

                                // Links the view to its host element so later runs can find it
                                // among the host's views.
                                PersistLinkBetweenViewAndElement(framingHost.DirectFrameHost, newView);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Do nothing
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Creates smart views for a group of hosts. The first host supplies the document and the
    /// naming element; all hosts feed the section box and the isolation. Each configured item makes
    /// ViewNumber + 1 copies, for example three views when ViewNumber is 2.
    /// </summary>
    public void CreateSmartViews(ref List<View> allViews, SmartViewConfig viewConfig, List<FramingHost> lFramingHost, Dictionary<FrameLayerType, List<TotalFrame>> fltFrames, bool useForStackElementViews = false, string customViewName = null,FramingHost stackViewFv = null, Transaction tr = null)
    {
        try
        {
            var framingHost = lFramingHost.FirstOrDefault();

            if (viewConfig != null && framingHost != null)
            {
                foreach (var c in viewConfig.AssemblyViewConfigItems)
                {
                    try
                    {
                        string viewNamePrefix=null;
                        // A custom view name replaces the default name prefix; without one, null
                        // is passed and the default naming is used.
                        if ( customViewName != null)
                        {
                            viewNamePrefix = customViewName;
                        }

                        if (c != null &&
                            (c.IsCreateViewOrCreateFreeView(WorkshopViewType.FreeSectionView)) && FrameAssemblyUtilities.IsCreateView(c, fltFrames, WorkshopViewType.FreeSectionView) &&
                            allViews.GetEqualView(c) == null)
                        {
                            if (c.AssemblieViewType.IsSectionView() || c.AssemblieViewType == RevitAssemblyViewType.TreeDOrtho)
                            {
                                // Binds the config item to the hosts' document before the
                                // calculator and view settings use it.
                                c.SetDoc(framingHost.DirectFrameHost.Document);

                                ElementInDetailViewGabarits gabarits;

                                if (c.AssemblieViewType == RevitAssemblyViewType.TreeDOrtho)
                                {
                                    // Takes the first 3D view family type in the document; if none
                                    // exists the lookup yields null and the item is abandoned by
                                    // the catch below.
                                    var vft = new FilteredElementCollector(framingHost.Document)
                                        .OfClass(typeof(ViewFamilyType))
                                        .Cast<ViewFamilyType>()
                                        .FirstOrDefault(x => x.ViewFamily == ViewFamily.ThreeDimensional);

                                    //for special 3d assembly
                                    for (var k = 0; k < (int)c.ViewNumber + 1; k++)
                                    {
                                        // Each copy is a new isometric view whose orientation is
                                        // replaced while its eye position is kept.
                                        var view = View3D.CreateIsometric(framingHost.Document, vft.Id);

                                        var orientation = view.GetOrientation();
                                        var eyePositionView = orientation.EyePosition;

                                        var up = new XYZ(0.577350269189626, 0.577350269189626, -0.577350269189626);
                                        var viewDir = new XYZ(0.408248290463863, 0.408248290463863, 0.816496580927726);

                                        var neworientation = new ViewOrientation3D(eyePositionView, viewDir, up);
                                        view.SetOrientation(neworientation);

                                        // The section box is recomputed for every copy.
                                        var neededSectionBox = DetailViewSectionBoxCalculator.GetViewSectionBoxSmartViews(viewConfig, c, lFramingHost, out gabarits, false, useForStackElementViews, stackViewFv);

                                        view.SetSectionBox(neededSectionBox);
                                        view.IsSectionBoxActive = true;
                                        c.SetViewByConfig(view, viewConfig);
                                        SetViewNameWithTryCounter(viewConfig.DetailViewNameSettings, framingHost.DirectFrameHost, c, view, viewNamePrefix);
                                        IsolateElementLogic.DoIsolationLogic(view, viewConfig, lFramingHost.Select(x => x.DirectFrameHost));
                                        allViews.Add(view);
                                    }
                                    // 3D items end here and never reach the detail section path
                                    // below.
                                    continue;
                                }

                                // Computed once for all copies of the item; the gabarits it
                                // returns give the callout's centre.
                                var neededSectionBoxAssembly = DetailViewSectionBoxCalculator.GetViewSectionBoxSmartViews(viewConfig, c, lFramingHost, out gabarits, false, useForStackElementViews, stackViewFv);

                                var detailViewType = DetailViewMakeshiftAssemblyUtils.GetDetailViewTypeId(framingHost.Document);

                                for (int i = 0; i < (int)c.ViewNumber + 1; i++)
                                {
                                    var newView = ViewSection.CreateDetail(framingHost.Document, detailViewType, neededSectionBoxAssembly);
                                    if (newView != null)
                                    {
                                        c.SetViewByConfig(newView, viewConfig);
                                        SetViewNameWithTryCounter(viewConfig.DetailViewNameSettings, framingHost.DirectFrameHost, c, newView, viewNamePrefix);

                                        new ViewSectionRotater().FlipSectionViewer180(newView);
                                        new ViewSectionRotater().FlipSectionViewer180(newView);

                                        // A callout is made only when a rotation is configured and
                                        // a transaction is available, because creating it commits
                                        // and restarts that transaction.
                                        if (c.ViewSectionRotationType != ViewSectionRotation.None && tr != null)
                                        {
                                            var callout = CalloutCreationLogic(tr, framingHost, c, gabarits, neededSectionBoxAssembly, detailViewType, newView);

                                            c.SetViewByConfig(callout, viewConfig);

                                            // Names are swapped: the callout takes the section's
                                            // name and the section gets the suffixed name, so "W1
                                            // Front" becomes the callout and the section becomes
                                            // "W1 Front - " plus the localized caption.
                                            var mainViewName = newView.Name;

                                            newView.Name = CalloutName(newView.Name);

                                            callout.Name = mainViewName;

                                            allViews.Add(callout);

                                            IsolateElementLogic.DoIsolationLogic(callout, viewConfig, lFramingHost.Select(x => x.DirectFrameHost));
                                        }

                                        IsolateElementLogic.DoIsolationLogic(newView, viewConfig, lFramingHost.Select(x => x.DirectFrameHost));
                                        allViews.Add(newView);

                                        // Only the section view is linked to the host; callouts
                                        // and 3D views created here are not.
                                        PersistLinkBetweenViewAndElement(framingHost.DirectFrameHost, newView);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Do nothing
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Creates a callout on the section, or reuses calloutToRotate, and rotates its crop box about
    /// the gabarits origin. Returns null when no rotation is configured or no transaction is given.
    /// </summary>
    public static View CalloutCreationLogic(Transaction tr, FramingHost framingHost, SmartViewConfigItem c, ElementInDetailViewGabarits gabarits, BoundingBoxXYZ viewSectionBox, ElementId detailViewId, View section, View calloutToRotate = null)
    {
        if (c.ViewSectionRotationType == ViewSectionRotation.None || tr == null)
        {
            return null;
        }

        // Width and height are the extents of the section box along its own X and Y.
        var width = viewSectionBox.Max.X - viewSectionBox.Min.X;
        var height = viewSectionBox.Max.Y - viewSectionBox.Min.Y;


        // The callout rectangle is centred on the gabarits origin and spans the section's right
        // and up directions.
        var minPoint = gabarits.Origin - section.RightDirection * width / 2 - section.UpDirection * height / 2;
        var maxPoint = gabarits.Origin + section.RightDirection * width / 2 + section.UpDirection * height / 2;

        if (c.ViewSectionRotationType == ViewSectionRotation.Rotate90 || c.ViewSectionRotationType == Rotate90CounterClockwise)
        {
            // For quarter turns the extents are swapped, so after rotation the callout covers the
            // original box. A box 10 wide and 4 high gets a 4 by 10 rectangle, which becomes 10 by
            // 4 once turned.
            minPoint = gabarits.Origin - section.RightDirection * height / 2 - section.UpDirection * width / 2;
            maxPoint = gabarits.Origin + section.RightDirection * height / 2 + section.UpDirection * width / 2;
        }

        var callout = calloutToRotate ?? ViewSection.CreateCallout(framingHost.Document, section.Id, detailViewId, minPoint, maxPoint);

        // Revit cannot start another transaction or group while one is open, so the caller's
        // transaction is committed here. Its changes so far become permanent before the rotation
        // runs.
        tr.Commit();

        RotateViewCrobbox(framingHost.Document, callout, c.ViewSectionRotationType, gabarits.Origin);

        // Reopens the caller's transaction so it is active again when control returns.
        tr.Start();

        return callout;
    }

    public static string CalloutName(string sectionName)
    {
        return $"{sectionName} - {FramingLocalizationUtils.GetString("globalCaptionParent")}";
    }


    /// <summary>
    /// Rotates a view's crop box element about an axis through the given point along the view
    /// direction.
    /// </summary>
    public static void RotateViewCrobbox(Document doc, View view, ViewSectionRotation ViewSectionRotationType, XYZ rotateAxisPoint)
    {
        Element cropBoxElement = null;

        // Finds the crop box element by difference. With the crop box hidden, the view's elements
        // are collected. With it shown again, whatever else appears is taken as the crop box. The
        // group is rolled back so the visibility toggles do not persist.
        using (var tg = new TransactionGroup(doc))
        {
            tg.Start("Temp to find crop box element");

            using (var t = new Transaction(doc, "Temp to find crop box element"))
            {
                t.Start();
                view.CropBoxVisible = false;
                t.Commit();

                var defaultElements = new FilteredElementCollector(doc, view.Id).ToElementIds();

                t.Start();
                view.CropBoxVisible = true;
                t.Commit();

                var fec = new FilteredElementCollector(doc, view.Id);

                fec.Excluding(defaultElements);

                // If nothing besides the default elements appears, this is null and the rotation
                // below throws.
                cropBoxElement = fec.FirstElement();
            }

            tg.RollBack();
        }

        using (var tr = new Transaction(doc))
        {
            var rotationAxis = Line.CreateBound(rotateAxisPoint, rotateAxisPoint + view.ViewDirection);

            tr.Start("Rotate crop box element");

            double rotationRadian = 0;

            // Rotate90 turns by pi/2, the counter-clockwise value by -pi/2 and Rotate180 by pi;
            // any other value leaves the angle at 0.
            switch (ViewSectionRotationType)
            {
                case ViewSectionRotation.Rotate90:
                    rotationRadian = Math.PI / 2;
                    break;
                case Rotate90CounterClockwise:
                    rotationRadian = -Math.PI / 2;
                    break;
                case ViewSectionRotation.Rotate180:
                    rotationRadian = Math.PI;
                    break;
            }

            ElementTransformUtils.RotateElement(doc, cropBoxElement.Id, rotationAxis, rotationRadian);

            tr.Commit();
        }
    }




    
    /// <summary>
    /// Tries the full name, then suffixes -1 up to -99, and stops at the first name SetViewName
    /// accepts. For example, if "W1 Front" and "W1 Front-1" are taken, the view gets "W1 Front-2".
    /// If all 100 attempts fail, the view keeps whatever name it had.
    /// </summary>
    public void SetViewNameWithTryCounter(DetailViewNameModel detailViewNameModel, Element mainElement, IViewConfigItem c, View view, string customElementViewName = null, string customFullName = null)
    {
        // A custom full name skips building the name from the naming settings.
        var fullViewName = customFullName ?? GetFullViewName(detailViewNameModel, mainElement, c, customElementViewName);

        var setResult = c.SetViewName(view, fullViewName);

        if (!setResult)
        {
            for (int ix = 1; ix < 100 && !setResult; ix++)
            {
                setResult = c.SetViewName(view, fullViewName + "-" + ix, "", true, true);
            }
        }
    }

    public string GetFullViewName(DetailViewNameModel detailViewNameModel, Element mainElement, IViewConfigItem c, string customElementViewName = null)
    {
        // Trailing whitespace is trimmed from the configured view name before it is combined with
        // the main element and the persistence element.
        return DetailViewMakeshiftAssemblyUtils.GetDetailViewName(detailViewNameModel, mainElement, ElementForPersistance, c.ViewName.TrimEnd(), customElementViewName);
    }




    /// <summary>
    /// Applies the configuration and then the name. If applying the configuration throws, naming is
    /// skipped and the exception is swallowed, so one view's failure does not stop the caller's
    /// loop.
    /// </summary>
    public void SetViewByConfig(AssemblyViewConfigItem c, View view, AssemblyViewConfig assemblyConfig, bool isUpdate, Element mainElementOfAssembly)
    {
        try
        {
            c.SetViewByConfig(view, assemblyConfig, null, isUpdate, false, "", true);
            SetViewNameWithTryCounter(assemblyConfig.DetailViewNameSettings, mainElementOfAssembly, c, view);
        }
        catch (Exception ex)
        {
            // Do nothing
        }
    }
}
