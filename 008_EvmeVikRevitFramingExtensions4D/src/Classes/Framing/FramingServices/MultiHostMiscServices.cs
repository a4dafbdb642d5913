/*
 * Static entry points for the framing commands. They open the default configuration window and
 * edit a picked frame, wall join or additional element. They also show the shop drawing settings,
 * save a frame's settings as XML and adjust cancelled results. Most commands first rebuild
 * GLOBAL_SETTINGS.GlobalBeamsCache from the document, resolve and clear the selection, and use
 * only the first frame found. They then show a MainWindow dialog. When the dialog returns true,
 * the edited frame is persisted on its host and rebuilt, either fully through
 * FramingUpdater.UpdateFrame or, for joins, through a partial update that ends in ShortUpdate.
 * Exceptions are caught and dropped, so a failure usually surfaces as Succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.ElementUtils;
using EvmeVik.Repository.Common;
using EvmeVik.Revit.FramingExtensions4D.Classes.Actions;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Validation;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.OpeningData;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Studs;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Symbols;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils.ToolsSettings;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.ShopDrawing;
using EvmeVik.Revit.FramingExtensions4D.ViewModels.ConfigurationWindows.Settings.DoorOpenings;
using EvmeVik.Revit.FramingExtensions4D.ViewModels.ConfigurationWindows.Settings.MiscSettings.StagAnglesCorrections;
using EvmeVik.Common.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using MessageBoxExV01;
using EvmeVik.Revit.Extentions.Calculate;
using EvmeVik.Revit.Extentions.InsertElements;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingExtensions4D.Classes.Bounding;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Nogging.Service;
using EvmeVik.GlobalConstants;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.OpeningData;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices
{
    public static class MultiHostMiscServices
    {
        /// <summary>
        /// Shared static switch for the join-editing path. PromptToChangeWallJoin overwrites it
        /// from GLOBAL_SETTINGS.UseShortUpdateWerePossible on every call. While it is true, a
        /// confirmed join edit takes the partial update instead of a full UpdateFrame.
        /// </summary>
        public static bool ShortWallEndUpdate = true;

        /// <summary>
        /// Builds two caches from the document: the one made with a last argument of true becomes
        /// the global beam cache, and the one made with false is kept as the details cache. When
        /// the presence check fails the window is not shown and the result is Failed.
        /// </summary>
        public static Result OpenFramingConfigurationWindow(Document doc)
        {
            GLOBAL_SETTINGS.GlobalBeamsCache = DefaultSettingsUtilities.InitMaterialClassTypes(doc, true, true);

            var globalDetails = DefaultSettingsUtilities.InitMaterialClassTypes(doc, true, false);

            Result result;
            // The details cache is passed by ref, so the check can replace it before it reaches
            // the window.
            if (!GLOBAL_SETTINGS.IsAnyBeamPresentIfNoPromptToLoadAlsoInitDetails(doc, ref globalDetails))
                result = Result.Failed;
            else
                result = OpenFramingConfigurationWindow(GLOBAL_SETTINGS.GlobalBeamsCache, globalDetails, doc);

            // Applied after the window closes and also when the check failed, as long as dynamic
            // settings exist.
            if (GLOBAL_STATE.FRAMING_ASSEMBLIES_DYNAMIC_SETTINGS != null)
                GLOBAL_STATE.FRAMING_ASSEMBLIES_DYNAMIC_SETTINGS.ApplyDynamicSettings(doc);

            return result;
        }

        /// <summary>
        /// Returns Succeeded on every path: when there are no configurations (a message is shown
        /// instead), when the form closes itself during Init, after the dialog, and when an
        /// exception is caught. It also re-stores the given cache as the global beam cache before
        /// building the form.
        /// </summary>
        static Result OpenFramingConfigurationWindow(BeamTypesCahce beamCache, BeamTypesCahce globalDetails, Document doc)
        {
            try
            {
                if (!WallPlusConfigRepository.GetConfigurationsRepository().Configurations.Any())
                {
                    MessageBoxUtilities.ShowMessage1(string.Format(Ac.Mui.Localization.GetString("msgNoFramingConfigurations"), GLOBAL_PARAMETERS.CONF_PREFIX), System.Windows.Forms.MessageBoxIcon.Exclamation, true, false);
                    return Result.Succeeded;
                }

                GLOBAL_SETTINGS.GlobalBeamsCache = beamCache;
                var frm = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);

                // The validator instance is discarded, so only what its constructor does to frm
                // has an effect. It runs before Init.
                new FrameCongihurationMissingTypesValidator(frm, doc, null);

                frm.Init(doc, beamCache, globalDetails);

                // Init can close the form through the missing-types report, and in that case the
                // dialog is never shown.
                if (frm.FromWasClosedByMissingTypesReport) return Result.Succeeded;

                frm.SetTitle(Ac.Mui.Localization.GetString("globalCaptionDefaultFramingParameters"));

                frm.Width = 1020;
                frm.Height = 750;

                ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(frm, "FramingConfigurationWindowSettings.xml");

                frm.ShowDialog();
                frm = null;
                beamCache = null;
                globalDetails = null;
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Edits the parameters of the frame that owns a picked stud. Only Frames[0] is used. The
        /// method returns Succeeded when nothing usable is selected or an exception is caught.
        /// </summary>
        public static Result PromptToChangeFramingParameters(UIDocument uiDoc)
        {
            var resultA = Result.Succeeded;

            try
            {
                GLOBAL_SETTINGS.GlobalBeamsCache = DefaultSettingsUtilities.InitMaterialClassTypes(uiDoc.Document, true, true);

                var globalDetails = DefaultSettingsUtilities.InitMaterialClassTypes(uiDoc.Document, true, false);

                var selectedFrame = WallStudSelectionManager.GetSingleFrameFromStud(uiDoc, true);
                SelectionUtils.ClearSelection(uiDoc);

                if (selectedFrame?.Frames != null && selectedFrame.Frames.Count > 0)
                {
                    // A frame with no main layer is handled as a changed host structure: the host
                    // is reported and the command ends as Cancelled without opening the dialog.
                    if (selectedFrame.Frames[0].LayerInfo.MainLayer == null)
                    {
                        FrameActionUtils.FrameHostStructureChanged(selectedFrame.FrameHost);
                        return Result.Cancelled;
                    }

                    return PromptToChangeFramingParameters(
                        selectedFrame.FrameHost,
                        selectedFrame.Frames[0],
                        GLOBAL_SETTINGS.GlobalBeamsCache,
                        globalDetails);
                }
            }
            catch (Exception)
            {
            }

            return resultA;
        }

        /// <summary>
        /// Returns Succeeded without any UI when the host, its direct host, the frame or its common
        /// info is missing. Throughout this class a true result from UpdateFrame is turned into
        /// Cancelled.
        /// </summary>
        static Result PromptToChangeFramingParameters(FramingHost frameHost, TotalFrame frame, BeamTypesCahce beamCache, BeamTypesCahce globalDetails)
        {
            if (frameHost != null && frameHost.DirectFrameHost != null && frame != null && frame.CommonWallFrameInfo != null)
            {
                var framingUpdater = new FramingUpdater(frameHost, frame);

                var result = false;
                // When UpdateBeforeModify is set, the frame is rebuilt in its own transaction and
                // the view is refreshed before editing. If that update returns true the dialog is
                // skipped. If it throws, result stays false and the dialog still opens.
                if (frame.CommonWallFrameInfo.ToolsSettings.UpdateBeforeModify)
                {
                    try
                    {
                        GlobalTransaction.StartTransaction();
                        result = framingUpdater.UpdateFrame(frame, wasManuallyModified: true);
                        GlobalTransaction.CommitTransactionWallPlus();

                        new UIDocument(frameHost.Document).RefreshActiveView();
                    }
                    catch (Exception)
                    {
                    }

                    if (result) return Result.Cancelled;
                }

                var frm = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
                frm.Init(frame, frameHost.Document, localCallType: 1, beamCache: beamCache, globalDetails: globalDetails);
                frm.SetTitle(doc: frameHost.Document, frame: frame);
                // Hides the configuration-selection area, so the dialog shows only the settings of
                // this frame.
                frm.configGrid.Visibility = frm.configBorder.Visibility = System.Windows.Visibility.Collapsed;
                frm.Width = 1160;
                frm.Height = 750;
                ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(frm, "EditFramingConfigurationWindowSettings.xml");
                frm.ShowDialog();

                // DialogResult is nullable, and only an explicit true counts as confirmation. Null
                // or false gives Cancelled.
                if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                {
                    // The edited values are stored on the host first, and the frame is rebuilt
                    // afterwards.
                    frame.PersistOn(frameHost, framingUpdater.MainLayer);

                    result = framingUpdater.UpdateFrame(frame, wasManuallyModified: true);
                    if (result)
                        return Result.Cancelled;

                    return Result.Succeeded;
                }

                return Result.Cancelled;
            }

            return Result.Succeeded;
        }


        /// <summary>
        /// Picks one stud belonging to a wall join together with its frame, applies the same
        /// main-layer check as the parameter command, and returns Succeeded when nothing matches or
        /// an exception is caught.
        /// </summary>
        public static Result PromptToChangeWallJoin(UIDocument uiDoc)
        {
            var resultA = Result.Succeeded;

            try
            {
                GLOBAL_SETTINGS.GlobalBeamsCache = DefaultSettingsUtilities.InitMaterialClassTypes(uiDoc.Document, true, true);

                WallAndFrames selectedFrame;
                var selectedStud = StudSelectionManager.GetSingleStudInWallJoinAndFrame(uiDoc.Document, uiDoc, out selectedFrame);
                SelectionUtils.ClearSelection(uiDoc);
                if (selectedStud != null && selectedFrame != null && selectedFrame.FrameHost != null
                    && selectedFrame.Frames != null && selectedFrame.Frames.Count > 0)
                {
                    if (selectedFrame.Frames[0].LayerInfo.MainLayer == null)
                    {
                        FrameActionUtils.FrameHostStructureChanged(selectedFrame.FrameHost);
                        return Result.Cancelled;
                    }

                    return PromptToChangeWallJoin(uiDoc.Document, selectedFrame, selectedStud, GLOBAL_SETTINGS.GlobalBeamsCache);
                }
            }
            catch (Exception)
            {
            }

            return resultA;
        }

        /// <summary>
        /// Chooses the dialog by looking up the stud in Frames[0]. A T-join match opens the T-join
        /// editor (callType 3). Otherwise an end segment match opens the end editor (callType 4).
        /// With neither match, the method falls through to Succeeded. A null selectedStud throws at
        /// UniqueId and also ends as Succeeded through the catch.
        /// </summary>
        public static Result PromptToChangeWallJoin(Document doc, WallAndFrames selectedFrame, Element selectedStud, BeamTypesCahce beamCache)
        {
            try
            {
                if (selectedFrame != null && selectedFrame.Frames != null && selectedFrame.Frames.Count > 0
                    && selectedFrame.Frames[0].CommonWallFrameInfo != null)
                {
                    var selectedStudId = selectedStud.UniqueId;
                    var selectedTJoin = selectedFrame.Frames[0].FindTJoinByStud(selectedStudId);

                    // Refreshed on each call, so the static value always reflects the current
                    // global setting.
                    ShortWallEndUpdate = GLOBAL_SETTINGS.UseShortUpdateWerePossible;

                    int studIndex;
                    if (selectedTJoin != null)
                    {
                        var frm = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
                        frm.Init(selectedTJoin, selectedFrame.Frames[0], doc, callType: 3, beamCache: beamCache);
                        frm.SetTitle(FramingLocalizationUtils.GetString("cChageWallJoinTParametersDEBUG"), doc, selectedFrame.Frames[0]);
                        frm.configGrid.Visibility = frm.configBorder.Visibility = System.Windows.Visibility.Collapsed;
                        frm.Width = 1250;
                        frm.Height = 900;
                        ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(frm, "ModifyTJoinWindowSettings.xml");
                        frm.ShowDialog();

                        if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                        {
                            var framingUpdater = FramingUpdater.GetUpdaterForFrame(selectedFrame.FrameHost, selectedFrame.Frames[0]);
                            selectedFrame.Frames[0].PersistOn(selectedFrame.FrameHost, framingUpdater.MainLayer);

                            // Partial path for T-joins: start progress, prepare split info, and
                            // rebuild only the T-joins against the opening boxes. The real boxes
                            // also set protection bounds. Then re-mark the T-joins and let
                            // ShortUpdate redo the noggings, coping and persistence. A user
                            // cancellation is not checked on this path.
                            if (ShortWallEndUpdate)
                            {
                                FramingUpdater.StartProgress(showCancellationButton: true);
                                framingUpdater.PrepareSplitInfo();
                                framingUpdater.UpdateT(FrameBoxes.GetOpeningBoxes(framingUpdater._frameManager, FrameBoxes.GetRealOpeningBoxesAndSetProtectionBounds(framingUpdater._frameManager)));
                                
                                framingUpdater.GetFrameMarker().SetTJoinsMarks(framingUpdater._frame);
                                ShortUpdate(doc, framingUpdater);

                                return Result.Succeeded;
                            }

                            var result = framingUpdater.UpdateFrame(selectedFrame.Frames[0], wasManuallyModified: true);
                            if (result)
                                return Result.Cancelled;

                            return Result.Succeeded;
                        }

                        return Result.Cancelled;
                    }
                    else {
                        // studIndex is filled by this lookup but not read afterwards.
                        var studEnd = selectedFrame.Frames[0].FindEndSegmentByStud(selectedStudId, out studIndex);

                        if (studEnd != null)
                        {
                            // Unlike the T-join branch, the updater is created before the dialog
                            // opens.
                            var framingUpdater = FramingUpdater.GetUpdaterForFrame(selectedFrame.FrameHost, selectedFrame.Frames[0]);

                            var frm = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
                            frm.Init(studEnd, selectedFrame.Frames[0], doc, callType: 4, beamCache: beamCache);
                            frm.Width = 1250;
                            frm.Height = 900;
                            frm.configGrid.Visibility = frm.configBorder.Visibility = System.Windows.Visibility.Collapsed;
                            frm.SetTitle(FramingLocalizationUtils.GetString("cChageWallJoinTParametersDEBUG"), doc, selectedFrame.Frames[0]);
                            ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(frm, "ModifyJoinWindowSettings.xml");
                            frm.ShowDialog();
                            
                            if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                            {
                                selectedFrame.Frames[0].PersistOn(selectedFrame.FrameHost, framingUpdater.MainLayer);

                                // The partial path runs only when the plates split info has zero
                                // lengthening. For example, with ShortWallEndUpdate true but
                                // lengthened plates, the full UpdateFrame runs instead.
                                if (ShortWallEndUpdate && studEnd.ConnectionConfig.PlatesSplitInfo.LengthenIsZero())
                                {
                                    FramingUpdater.StartProgress(showCancellationButton: true);
                                    framingUpdater.UpdateSideSegments(framingUpdater._frame, shortWallEndUpdate: ShortWallEndUpdate);
                                    framingUpdater.GetFrameMarker().SetFrameSideSegmentsMarks(framingUpdater._frame);
                                    ShortUpdate(doc, framingUpdater);

                                    // A stop from the progress cancel button turns the result into
                                    // Cancelled, even though the changes are already persisted.
                                    if (Ac.ProgressBar.Progress.IsShown && Ac.ProgressBar.Progress.WasTerminatedByUser)
                                        return Result.Cancelled;
                                }
                                else
                                {
                                    var result = framingUpdater.UpdateFrame(selectedFrame.Frames[0], wasManuallyModified: true);
                                    if (result)
                                        return Result.Cancelled;
                                }

                                return Result.Succeeded;
                            }

                            return Result.Cancelled;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs for every return, including the early ones after StartProgress, so the
                // progress bar is never left open.
                if (Ac.ProgressBar.Progress.IsShown)
                    Ac.ProgressBar.Progress.Hide(true);
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Shared tail of both partial join updates. It recomputes horizontal noggings from the
        /// real opening boxes and the real-height opening boxes, with an empty list of element
        /// boxes. It then copes the beams between top and bottom when the tool settings ask for it,
        /// and finally persists the updater's changes.
        /// </summary>
        static void ShortUpdate(Document doc, FramingUpdater framingUpdater)
        {

            List<OrientedBoundingBoxFromElements> boxFromElementsList = new List<OrientedBoundingBoxFromElements>();
            bool outIsSolidUsed;
            var openingBoxesReal = FrameBoxes.GetOpeningBoxesRealHeight(framingUpdater._frameManager, out outIsSolidUsed);

            new UpdateNoggingsProcessManager(framingUpdater)
                .UpdateHorizontalNoggings(FrameBoxes.GetRealOpeningBoxes(framingUpdater._frameManager)
                , openingBoxesReal, boxFromElementsList, nm => true);

            if (framingUpdater._frameManager.Frame.CommonWallFrameInfo.ToolsSettings.UseCopingOrCutting)
                framingUpdater._frameManager.Frame.CopeBeamsBetweenTopAndBottom(doc);

            framingUpdater.PersistChanges();
        }

        /// <summary>
        /// Caption texts supplied by the caller and passed unchanged to the additional-element
        /// editor.
        /// </summary>
        public class ModifyAdditionalCaptions 
        {
            public string ModifyAdditionalStud;
            public string ModifyAdditionalSupportStud;
            public string ModifyAdditionalHorizontal;
        }

        /// <summary>
        /// Same pattern as the other commands: rebuild the beam cache, pick a stud in an additional
        /// element and its frame, clear the selection, and reject a frame with no main layer. The
        /// editing itself is delegated to AdditionalHorizontalElementModify.
        /// </summary>
        public static Result PromptToAdditionalElement(UIDocument uiDoc, MultiHostMiscServices.ModifyAdditionalCaptions captions)
        {
            var resultA = Result.Succeeded;

            try
            {
                GLOBAL_SETTINGS.GlobalBeamsCache = DefaultSettingsUtilities.InitMaterialClassTypes(uiDoc.Document, true, true);

                WallAndFrames selectedFrame;
                var selectedStud = StudSelectionManager.GetSingleStudInAdditionalAndFrame(uiDoc, out selectedFrame);
                SelectionUtils.ClearSelection(uiDoc);

                if (selectedStud != null && selectedFrame?.FrameHost != null && selectedFrame.Frames != null && selectedFrame.Frames.Count > 0)
                {
                    if (selectedFrame.Frames[0].LayerInfo.MainLayer == null)
                    {
                        FrameActionUtils.FrameHostStructureChanged(selectedFrame.FrameHost);
                        return Result.Cancelled;
                    }

                    return AdditionalHorizontalElementModify.PromptToAdditionalElement(
                        selectedFrame, selectedStud, captions, GLOBAL_SETTINGS.GlobalBeamsCache, GLOBAL_STATE.FRAME_HOST_TYPE);
                }
            }
            catch (Exception)
            {
            }

            return resultA;
        }

        /// <summary>
        /// Delegates straight to MainWindow.ShowShopDrawingsForm with the tags callback, and always
        /// reports Succeeded.
        /// </summary>
        public static Result ShowWorkshopDrawingConfig(Document doc, string windowTitle, Action showSTagsWindow)
        {
            MainWindow.ShowShopDrawingsForm(doc, showSTagsWindow);
            return Result.Succeeded;
        }

        /// <summary>
        /// Collects hosts and frames from the picked stud or host, with an empty prompt and a false
        /// flag. It clears the selection and writes the collected frames out through SaveAsXml.
        /// Errors are dropped and the result is always Succeeded.
        /// </summary>
        public static Result SaveConfigFromFrame (UIDocument uiDoc)
        {
            try
            {
                var walls = FramedHostObjectSelectionManager.GetHostsAndFramesFromStudOrHost(uiDoc.Document, uiDoc, "", false);
                SelectionUtils.ClearSelection(uiDoc);

                TotalWallFrameToDefaultFrameInfoUtils.SaveAsXml(walls);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Cancelled becomes Succeeded only when an error message about disabled type creation has
        /// already been shown. For example, Cancelled with that flag set returns Succeeded, while
        /// Failed or a cleared flag passes through unchanged.
        /// </summary>
        public static Result CheckIfResultCanceled(Result result) {
            try
            {
                if (result == Result.Cancelled && FramingSymbolUtils.ErrorMessageShownDisabledTypeCreation)
                    return Result.Succeeded;
            }
            catch (Exception)
            {
            }

            return result;
        }
    }
}
