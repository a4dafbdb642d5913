/*
 * Brings the detail views of each given assembly into line with the assembly view configuration.
 * For every assembly, the main element and a frame vector built from the assembly transform are
 * stored in fields first; the helper methods then read those fields. Views with no config entry,
 * stale annotations and schedules are removed, and view settings are reapplied. Each remaining
 * view's crop box is then rotated, resized and recentred to the computed section box, and
 * configured section views that are absent are created. The final view list goes to an injected
 * dimensioning callback. The shared progress bar is checked for user cancellation between stages.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Repository;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.AsyncAssemblyCreate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.DetailViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly.SmartAssemblyDefinition;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.NamesAndParameter;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssemblyViewsDataManager;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Holds the per-assembly state that the update helpers read, so one instance processes
    /// assemblies one after another, never in parallel.
    /// </summary>
    public class DetailViewMakeshiftAssemblyUpdaterSA : DetailViewMakeshiftAssemblyControllerBase
    {
        private DefaultWorkShopmanager conf;
        /// <summary>
        /// Captured once at construction from conf.AssemblyViewsConfig; the loop also reads
        /// conf.AssemblyViewsConfig directly.
        /// </summary>
        private AssemblyViewConfig assemblyConfig;

        /// <summary>
        /// Frame vector of the assembly currently being processed, overwritten at the start of each
        /// loop pass.
        /// </summary>
        private EvmeVik.GeometryAnalyzer.ValueObjects.FrameVectorBase fv;
        private Document doc;
        private Element _mainElementOfAssembly;
        /// <summary>
        /// Receives the config, the assembly's other elements, its main element, the views and the
        /// assembly; this class always passes true for both flags.
        /// </summary>
        private Action<DefaultWorkShopmanager, List<Element>, Element, List<View>, AssemblyInstance, bool, bool> _createDimensionsCallBack;

        public DetailViewMakeshiftAssemblyUpdaterSA(DefaultWorkShopmanager config, UIDocument uiDoc, Action<DefaultWorkShopmanager, List<Element>,
            Element, List<View>, AssemblyInstance, bool, bool> createDimensionsCallBack) : base(uiDoc)
        {
            conf = config;
            assemblyConfig = conf.AssemblyViewsConfig;
            doc = uiDoc.Document;
            _createDimensionsCallBack = createDimensionsCallBack;
        }


        /// <summary>
        /// Returns Cancelled as soon as the user stops the progress bar between stages. Otherwise
        /// it returns Succeeded, and that includes the case where an exception ends the loop early,
        /// because the catch block absorbs it.
        /// </summary>
        public Result UpdateVirtualAssemblies(List<AssemblyInstance> assemblies)
        {
            // Remembers whether a caller already opened the progress bar, so that this method
            // hides only a bar it opened itself.
            bool wasProgresShown = Ac.ProgressBar.Progress.IsShown;
            try
            {
                if (!wasProgresShown)
                {
                    Ac.ProgressBar.Progress.Show(FramingLocalizationUtils.GetString("messageUpatingViews"), true);
                    Ac.ProgressBar.Progress.ShowCancelButton();
                }

                // Views whose host element no longer exists are purged once, before any assembly
                // is processed.
                new DetailViewMakeshiftAssemblyPurger(UiDoc.Document).PurgeViewsWithNoHost(this.GroupedMakeshiftViews, true, true);

                foreach (AssemblyInstance assembly in assemblies)
                {
                    // Must be set before any helper below runs, because the section-box, rotation,
                    // naming and creation helpers all read this field.
                    this._mainElementOfAssembly = assembly.GetMainElementOfAssembly();

                    if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser) return Result.Cancelled;

                    Ac.ProgressBar.Progress.SetTitle(FramingLocalizationUtils.GetString("messageUpatingViews") + ". " + FramingLocalizationUtils.GetString("globalCaptionAssemblyName") + " - " + assembly.Name);

                    conf.AssemblyViewsConfig.SetAllViewTemplates(doc);

                    // The frame vector is derived from the assembly's own transform, with the
                    // front view flipped when the config asks for it.
                    fv = EvmeVik.GeometryAnalyzer.ValueObjects.FrameVectorBase.FromTransform(assembly.GetTransform(),
                        conf.AssemblyViewsConfig.FlipFrontView);

                    List<View> allViewsOfHost = GetAllViewsOfHost(assembly, false);

                    if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser) return Result.Cancelled;

                    // Unconfigured views go first, so the later annotation, schedule and settings
                    // passes only touch views that still have a config entry.
                    DeleteViewsWithAgaInfoWhichHasNoConfigInXml(ref allViewsOfHost, assemblyConfig);
                    UpdateAssembly.DeleteDimensionsAndTags(allViewsOfHost, doc, assemblyConfig);
                    UpdateAssembly.DeleteSchedules(allViewsOfHost);

                    // SetViewByConfig is passed in so that reconfigured existing views get the
                    // same settings and names as newly created ones.
                    UpdateAssembly.ApplyViewSettingsAndDeleteNotNeeded(assembly, ref allViewsOfHost, assemblyConfig,
                        SetViewByConfig);

                    if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser) return Result.Cancelled;

                    // Existing views are realigned before missing ones are created. New views are
                    // already built at their target section box.
                    UpdateViewSectionBoxSizePossitionAndRotation(allViewsOfHost, conf, assemblyConfig, assembly);
                    // Created views are appended to allViewsOfHost, so the dimensioning step below
                    // also covers them.
                    CreateMissingViews(ref allViewsOfHost, assemblyConfig, assembly);

                    if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser) return Result.Cancelled;

                    DimensionAndTagViews(assembly, allViewsOfHost);
                }

            }
            catch { }
            finally
            {
                // Hides the bar only if this call showed it, which leaves an outer caller's bar
                // open.
                if (Ac.ProgressBar.Progress.IsShown && !wasProgresShown)
                    Ac.ProgressBar.Progress.Hide(true);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Does nothing without a callback. Otherwise it looks up the main element again together
        /// with all other elements of the assembly and passes the full view list.
        /// </summary>
        private void DimensionAndTagViews(AssemblyInstance assembly, List<View> allViewsOfHost)
        {
            if (_createDimensionsCallBack != null)
            {
                List<Element> allOtherElements;
                Element mainElementOfAssembly = assembly.GetMainElementOfAssembly(out allOtherElements);
                _createDimensionsCallBack(conf, allOtherElements, mainElementOfAssembly, allViewsOfHost, assembly, true, true);
            }
        }

        /// <summary>
        /// For each view it rotates the viewer element, then sets the crop box size, then moves the
        /// viewer so the centres match. Each view has its own try block, so a failure on one view
        /// leaves the others updated. The box used for sizing is calculated with the true flag,
        /// while the one used for positioning is calculated with false.
        /// </summary>
        private void UpdateViewSectionBoxSizePossitionAndRotation(List<View> allViewsOfHost, DefaultWorkShopmanager conf,
             AssemblyViewConfig assemblyConfig, Element mainElementOfAssembly)
        {
            foreach (var v in allViewsOfHost)
            {
                try
                {
                    var cropBoxElement = v.GetViewer();

                    var viewParameters = conf.AssemblyViewsConfig.GetViewParameters(v);
                    var neededSectionBox = DetailViewSectionBoxCalculator.GetViewSectionBox(assemblyConfig, viewParameters, _mainElementOfAssembly, fv, true);
                    UpdateRotation(mainElementOfAssembly, assemblyConfig, viewParameters, cropBoxElement, v);
                    UpdateSize(v, neededSectionBox);
                    UpdatePossition(assemblyConfig, viewParameters, mainElementOfAssembly, v, cropBoxElement);
                }
                catch { }
            }
        }

        /// <summary>
        /// Both centres are taken in model coordinates by transforming Min and Max and averaging
        /// them. The viewer is then moved by their difference. Example: target centre (10,0,5) and
        /// crop centre (8,0,5) give a move of (2,0,0).
        /// </summary>
        private void UpdatePossition(AssemblyViewConfig assemblyConfig, AssemblyViewConfigItem viewParameters, Element mainElementOfAssembly, View v, Element cropBoxElement)
        {
            var neededSectionBoxForFutureRerotation = DetailViewSectionBoxCalculator.GetViewSectionBox(assemblyConfig, viewParameters, _mainElementOfAssembly, fv, false);

            XYZ neededSectionBoxMiddlePoint = (neededSectionBoxForFutureRerotation.Transform.OfPoint(neededSectionBoxForFutureRerotation.Min) +
                                                                     neededSectionBoxForFutureRerotation.Transform.OfPoint(neededSectionBoxForFutureRerotation.Max)) / 2;

            XYZ cropBoxMiddlePoint = (v.CropBox.Transform.OfPoint(v.CropBox.Min) + v.CropBox.Transform.OfPoint(v.CropBox.Max)) / 2;

            XYZ translation = neededSectionBoxMiddlePoint - cropBoxMiddlePoint;
            ElementTransformUtils.MoveElement(cropBoxElement.Document, cropBoxElement.Id, translation);
        }

        /// <summary>
        /// Only Min and Max are replaced, so the crop box keeps its current transform, which
        /// UpdateRotation has just set. The view is written only when a corner differs according to
        /// IsTwoPointsEqual.
        /// </summary>
        private static void UpdateSize(View v, BoundingBoxXYZ neededSectionBox)
        {
            var clonedCropBox = v.CropBox.Clone();
            if (!clonedCropBox.Min.IsTwoPointsEqual(neededSectionBox.Min) || !clonedCropBox.Max.IsTwoPointsEqual(neededSectionBox.Max))
            {
                clonedCropBox.Min = neededSectionBox.Min;
                clonedCropBox.Max = neededSectionBox.Max;
                v.CropBox = clonedCropBox;
            }
        }

        /// <summary>
        /// Starts from the frame vector's transform, or from its flipped-front variant when the
        /// config reverses front and back for the main element. It then adapts that transform to
        /// the direction this view needs and rotates the viewer from the crop box's current basis
        /// to the target basis around the crop box centre.
        /// </summary>
        private void UpdateRotation(Element mainElementOfAssembly, AssemblyViewConfig assemblyConfig, AssemblyViewConfigItem viewParameters, Element cropBoxElement, View v)
        {
            var frontRearLeftRightForAssemblyTransform = fv.ToTransform();

            if (assemblyConfig.GetReverseFrontBackViews(_mainElementOfAssembly))
                frontRearLeftRightForAssemblyTransform = fv.ToFlipedFrontViewTransform();

            var floorVectors = DetailViewSectionBoxCalculator.GetFloorRoofVectorsAsWall(frontRearLeftRightForAssemblyTransform);

            frontRearLeftRightForAssemblyTransform = DetailViewSectionBoxCalculator.GetNeededViewDirections(frontRearLeftRightForAssemblyTransform, viewParameters);

            cropBoxElement.RotateToXYZPlane(v.CropBox.Transform.BasisX, v.CropBox.Transform.BasisY, v.CropBox.Transform.BasisZ,
                frontRearLeftRightForAssemblyTransform.BasisX, frontRearLeftRightForAssemblyTransform.BasisY, frontRearLeftRightForAssemblyTransform.BasisZ,
                PointUtils.GetMiddlePoint(v.CropBox.Transform.OfPoint(v.CropBox.Min), v.CropBox.Transform.OfPoint(v.CropBox.Max)));
        }

        /// <summary>
        /// Creates a detail section only for a config item that meets three conditions: it is a
        /// section view type, it is flagged for creation or as a free section view, and no equal
        /// view is already in the list. Each item has its own try block, so one failed item does
        /// not stop the rest. With a null config, nothing is created.
        /// </summary>
        private void CreateMissingViews(ref List<View> allViews, AssemblyViewConfig assemblyConfig, Element assembly)
        {
            try
            {
                if (assemblyConfig != null)
                {
                    var assemblyData = new AssemblyData(assembly as AssemblyInstance);

                    foreach (var c in assemblyConfig.AssemblyViewConfigItems)
                    {
                        try
                        {
                            var makeshiftPrefix = DetailViewMakeshiftAssemblyCreator.GetViewNamePrefix(_mainElementOfAssembly);
                            if (c != null &&
                                c.IsCreateViewOrCreateFreeView(WorkshopViewType
                                    .FreeSectionView) &&
                                UniqueComparer.GetEqualView(allViews, c) == null &&
                                c.AssemblieViewType.IsSectionView())
                            {
                                var viewSectionBox = DetailViewSectionBoxCalculator.GetViewSectionBox(assemblyConfig,
                                     c, _mainElementOfAssembly, fv, false);
                                ElementId viewFamilyTypeId =
                                    DetailViewMakeshiftAssemblyUtils.GetDetailViewTypeId(doc);


                                // CreateDetail builds the view directly at the target section box,
                                // so the new view needs no realignment.
                                var v = ViewSection.CreateDetail(doc, viewFamilyTypeId, viewSectionBox);
                                if (v != null)
                                {
                                    SetViewByConfig(c, v, assemblyConfig, assemblyData, true);
                                    allViews.Add(v);

                                    // Records the link between the new view and the element, so
                                    // later update and purge passes can find the view again.
                                    PersistLinkBetweenViewAndElement(assembly, v);


                                }
                            }
                        }
                        catch { }
                    }


                }
            }
            catch { }
        }

        /// <summary>
        /// Applies the config item's settings first, then renames the view. The name is built from
        /// the detail view name settings, the main element of the current assembly and
        /// ElementForPersistance. Exceptions are absorbed, so a failure leaves the view partly
        /// configured.
        /// </summary>
        private void SetViewByConfig(AssemblyViewConfigItem c, View view, AssemblyViewConfig assemblyConfig, AssemblyData assemblyData, bool isUpdate)
        {
            try
            {
                c.SetViewByConfig(view, assemblyConfig, assemblyData, isUpdate, false, "", true, false);
                c.SetViewName(view, DetailViewMakeshiftAssemblyUtils.GetDetailViewName(assemblyConfig.DetailViewNameSettings, _mainElementOfAssembly, this.ElementForPersistance, c.ViewName, null), "", true, true);
            }
            catch { }
        }

        /// <summary>
        /// Deletes a view only when it carries persisted assembly view info but the config has no
        /// parameters for it; views without that info are left alone. The loop runs backwards so
        /// that RemoveAt never shifts an index not yet visited. Example: for [A,B,C], removing C at
        /// index 2 leaves B at index 1 for the next pass.
        /// </summary>
        public static void DeleteViewsWithAgaInfoWhichHasNoConfigInXml(ref List<View> allViews, AssemblyViewConfig assemblyConfig)
        {
            try
            {
                if (allViews != null && assemblyConfig != null)
                {
                    for (int i = allViews.Count - 1; i >= 0; i--)
                    {
                        var v = allViews[i];
                        if (v != null)
                        {
                            if (AssemblyViewInfo.GetPersisted(v) != null)
                            {
                                if (assemblyConfig.GetViewParameters(v) == null)
                                {
                                    v.DeleteElement();
                                    allViews.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}
