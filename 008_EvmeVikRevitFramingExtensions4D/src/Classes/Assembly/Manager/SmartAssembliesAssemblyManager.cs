/*
 * Keeps every copy of a main Revit assembly type in line with the main assembly. Copies are first
 * checked for elements they would gain; for each changed copy the user chooses to rebuild it
 * through a static callback or to have those elements passed to a delete helper.
 * MainAssemblyChanged then switches each copy to the main's type through a replacer, committing
 * and restarting the shared transaction between steps, and restores each copy's mark and
 * main-assembly flag. After that it refreshes free detail views. The progress window's
 * WasTerminatedByUser flag is shared by all these steps and lets a Cancel stop them between
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingDimensioning.Data.ViewServices;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager.TypeChange;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils.SmartAssemblySpecific;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.MessageBoxWpfTemplates;
using EvmeVik.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.Gui;
using Ac.Mui;
using Ac.ProgressBar;
using EvmeVik.Common.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.GlobalConstants;
using Brite.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    public class SmartAssembliesAssemblyManager : MainAssemblyManagerBase
    {
        /// <summary>
        /// Hook assigned from outside that rebuilds a changed copy as a new assembly inside the
        /// given transaction; a true result makes CheckForChangedCopies stop examining the
        /// remaining copies.
        /// </summary>
        public static Func<AssemblyInstance, Transaction, bool> MakeNewAssemblyCallback;
        public static Func<AssemblyInstance, Transaction, bool> RecalculateAssemblyCallback;
        public static Action<UIApplication> SetUiAplication;
        /// <summary>
        /// Hook assigned from outside that turns the dimensioning configs, transaction and document
        /// into the dimension-creation action handed to the free detail views manager.
        /// </summary>
        public static Func<List<SmartAssembliesSettingsVM>, Transaction, Document, Action<DefaultWorkShopmanager, List<Element>, Element, List<View>, AssemblyInstance, bool, bool>> GenerateCreateDimensionsCallBack;
        /// <summary>
        /// Shared transaction; it may arrive as null, in which case MainAssemblyChanged creates one
        /// through InitIfEmptyTransaction before touching any copy.
        /// </summary>
        private Transaction _tr;
        /// <summary>
        /// True only when InitIfEmptyTransaction created the transaction; the finally block in
        /// MainAssemblyChanged commits only then, leaving a caller-supplied transaction to the
        /// caller.
        /// </summary>
        private bool _transactionWasEmptyAndWasInitalizedHere;
        /// <summary>
        /// Set as soon as any copy is found with new members, whether it was then rebuilt or
        /// equalized.
        /// </summary>
        public bool HadConflictsAndWasResolved = false;
        /// <summary>
        /// Static switch read by WouldAssemblyChangeInThisUpdate when it works out which elements
        /// an assembly should contain.
        /// </summary>
        public static bool CurrentConfigIsT4R = false;
        /// <summary>
        /// Chooses when the copy check runs: false runs it in the constructor with the transaction
        /// as passed, true runs it in MainAssemblyChanged once a transaction exists.
        /// </summary>
        private bool _checkForChangedCopiesAfteMmainAssemblyUpdate = false;
        /// <summary>
        /// Set when the user cancels the copy check, so a later MainAssemblyChanged call returns at
        /// once.
        /// </summary>
        private bool _stoppedByUser = false;


        public SmartAssembliesAssemblyManager(MainAssemblyAndCopies main, Transaction tr,  ISmartDimensionsAvailableParameterFilters documentParametersProvider, bool checkForChangedCopiesAfterMainAssemblyUpdate = false) : base(main)
        {
            _checkForChangedCopiesAfteMmainAssemblyUpdate = checkForChangedCopiesAfterMainAssemblyUpdate;
            _tr = tr;
            if (!_checkForChangedCopiesAfteMmainAssemblyUpdate)
            {
                CheckForChangedCopies();
            }
        }

        #region Methods



        /// <summary>
        /// Walks the copies from the last index down because a copy chosen for rebuilding is
        /// removed with RemoveAt(i); going backwards keeps the indices still to be visited valid,
        /// e.g. removing index 2 of [A,B,C] leaves A and B at 0 and 1.
        /// </summary>
        private void CheckForChangedCopies()
        {
            try
            {
                // Without a progress window nothing clears the flag, so one left set by an earlier
                // progress is cleared here; only a Cancel in this check's prompt stops it then.
                if (!Progress.IsShown)
                {
                    Progress.WasTerminatedByUser = false;
                }

                // Once the user ticks the option box, lastAnswer holds that answer and later
                // conflicts reuse it without another dialog.
                bool usePreviousAnswer = false;
                bool lastAnswer = false;
                for (int i = _mainAssemblyAndCopies.AllAssembliesOfMainType.Count - 1; i >= 0; i--)
                {
                    var ass = _mainAssemblyAndCopies.AllAssembliesOfMainType[i];
                    // The main assembly defines the target state, so only the other assemblies of
                    // its type are compared.
                    if (ass.Id != _mainAssemblyAndCopies.MainAssemblie.Id)
                    {
                        if (WouldAssemblyChangeInThisUpdate(ass, out var newMembers))
                        {
                            HadConflictsAndWasResolved = true;
                            bool deleteAndMakeNew = false;



                            if (!usePreviousAnswer)
                            {
                                deleteAndMakeNew = PromtUserToMakeNewOrEqualizeToMain(ass, out usePreviousAnswer);
                                // The prompt returns false for Cancel or a closed dialog and sets
                                // WasTerminatedByUser, so this records the stop for
                                // MainAssemblyChanged as well.
                                if (!deleteAndMakeNew && Progress.WasTerminatedByUser)
                                {
                                    _stoppedByUser = true;
                                    return;
                                }
                                if (usePreviousAnswer)
                                {
                                    lastAnswer = deleteAndMakeNew;
                                }
                            }
                            else
                            {
                                deleteAndMakeNew = lastAnswer;
                            }



                            if (deleteAndMakeNew)
                            {
                                // The copy leaves the list before rebuilding, so the type-change
                                // loop in MainAssemblyChanged never processes it; the rebuilt
                                // assembly is not added back here.
                                _mainAssemblyAndCopies.AllAssembliesOfMainType.RemoveAt(i);
                                // A successful rebuild ends the whole check, so copies at lower
                                // indices are not examined in this pass.
                                if (MakeNew(ass))
                                {
                                    return;
                                }

                                continue;
                            }
                            else
                            {
                                // For No, the copy is not rebuilt; the elements it would have
                                // gained are handed to DocumentUtils.DeleteElements instead.
                                DocumentUtils.DeleteElements(newMembers, ass.Document);
                            }

                        }

                        // Cancel in the progress window sets WasTerminatedByUser, so this check ends the
                        // loop right after the current copy.
                        if (Progress.IsShown && Progress.WasTerminatedByUser)
                        {
                            return;
                        }
                    }
                }

            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Returns the callback's result, and false when no callback is assigned or it throws. When
        /// the callback reports false, the existing copy's name and assembly info are refreshed
        /// instead.
        /// </summary>
        private bool MakeNew(AssemblyInstance ass)
        {
            bool madeNew = false;
            try
            {
                if (MakeNewAssemblyCallback != null)
                {
                    madeNew = MakeNewAssemblyCallback.Invoke(ass, _tr);
                    if (!madeNew)
                    {
                        FrameAssemblyUpdater.UpdateAssemblyName(ass, ass.GetMainElementOfAssembly(), true);
                        SmartAssembliesChangeTypeUtils.SetAssemblyInfo(AssemblyInfo.Get(ass), ass);
                    }


                }
            }
            catch (Exception e)
            {

            }
            return madeNew;
        }



        /// <summary>
        /// Runs the update in a fixed order: repair which assembly is main, ensure a transaction,
        /// optionally check copies, change each copy's type, refresh free detail views, then rename
        /// the main assembly and let the replacer finish all copies.
        /// </summary>
        public override void MainAssemblyChanged()
        {

            try
            {
                // A Cancel in the check run from the constructor stops the whole update.
                if (_stoppedByUser)
                {
                    return;
                }
                CheckAndFixSituationWhenMainAssemblieJumpedToOtherAssembly();
                // Nothing is done without a main assembly and at least one assembly of its type.
                if (_mainAssemblyAndCopies.MainAssemblie != null && _mainAssemblyAndCopies.AllAssembliesOfMainType.Any())
                {
                    InitIfEmptyTransaction(_mainAssemblyAndCopies);

                    if (_checkForChangedCopiesAfteMmainAssemblyUpdate)
                    {
                        CheckForChangedCopies();

                        // Either a Cancel in the copy dialog or a Cancel in the progress window
                        // ends the update before any type change.
                        if (_stoppedByUser || Progress.IsShown && Progress.WasTerminatedByUser)
                        {
                            return;
                        }
                    }

                    // Checked again because the copy check can remove every copy chosen for
                    // rebuilding from the list.
                    if (_mainAssemblyAndCopies.AllAssembliesOfMainType.Any())
                    {
                        try
                        {
                            // A progress window is opened only if none is shown; the finally block
                            // hides whatever window is shown, including one opened by the caller.
                            if (!Progress.IsShown)
                            {
                                Progress.Show(Localization.GetString("messageManagingAssemblieCopies"), true);
                                Progress.SetStatus(string.Format(Localization.GetString("messageUpdatingMainAssembly"), _mainAssemblyTypeName));
                                Progress.ShowCancelButton();
                            }

                            var replacer = new SmartAssembliesAssemblyReplacer(_mainAssemblyAndCopies.MainAssemblie, _tr);

                            replacer.PreChangeType(_mainAssemblyAndCopies.MainAssemblie);
                            var mainAssemblieLocationStatAfterChange = new AssemblyInstanceLocationState(_mainAssemblyAndCopies.MainAssemblie);
                            XYZ mainAssemblieLocationStatDelta = _mainAssemblieLocationStateBefore.GetDelata(mainAssemblieLocationStatAfterChange);
                            mainAssemblieLocationStatDelta = new XYZ(0, 0, 0);
                            replacer.SetMainAssemblyDelta(mainAssemblieLocationStatDelta);
                            // Every remaining copy is switched to this type id.
                            var mainAssemblieTypeId = _mainAssemblyAndCopies.MainAssemblie.GetTypeId();
                            int index = 0;
                            for (int i = 0; i < _mainAssemblyAndCopies.AllAssembliesOfMainType.Count; i++)
                            {
                                var ass = _mainAssemblyAndCopies.AllAssembliesOfMainType[i];
                                // The counter also advances for the main assembly, so the status
                                // can read "Managing 3 of 5" while the main one is being skipped.
                                Progress.SetStatus($"Managing {++index} of {_mainAssemblyAndCopies.AllAssembliesOfMainType.Count} assemblies of type: {_mainAssemblyTypeName}");

                                if (ass.Id != _mainAssemblyAndCopies.MainAssemblie.Id)
                                {
                                    if (Progress.IsShown && Progress.WasTerminatedByUser)
                                    {
                                        return;
                                    }


                                    replacer.PreChangeType(ass);
                                    replacer.PreChangeGetFreeViews(ass);

                                    // The mark is read before ChangeType because the change may
                                    // return a different instance; it is written back onto the new
                                    // one below.
                                    string oldMark = ass.GetMainElementOfAssembly()
                                        .GetMark();
                                    ass = replacer.ChangeType(ass, mainAssemblieTypeId);
                                    // Storing the returned instance keeps the list pointing at the
                                    // live assemblies that PostChangeType and the detail view
                                    // update use later.
                                    _mainAssemblyAndCopies.AllAssembliesOfMainType[i] = ass;



                                    // Commits so the type change is applied in the document before
                                    // the free views are set back on the copy, then reopens the
                                    // transaction for the next steps.
                                    TransactionUtilities.CommitAndStartAgain(_tr);
                                    replacer.PostChangeSetFreeViews(ass);


                                    // A copy takes the main's type, so it is explicitly flagged as
                                    // not being the main assembly.
                                    ass.SetParameterValue(GLOBAL_PARAMETERS.IS_ASSEMBLY_INSTANCE_MAIN_ASSEMBLY, false);
                                    ass.GetMainElementOfAssembly().SetMark(oldMark);
                                    if (Progress.IsShown && Progress.WasTerminatedByUser)
                                    {
                                        return;
                                    }
                                }
                            }

                            UpdateFreeDetailViewsForSecondaryAssemblies();
                            TransactionUtilities.CommitAndStartAgain(_tr);

                            FrameAssemblyUpdater.UpdateAssemblyName(_mainAssemblyAndCopies.MainAssemblie, _mainAssemblyAndCopies.MainAssemblie.GetMainElementOfAssembly(), true);
                            replacer.PostChangeType(_mainAssemblyAndCopies.AllAssembliesOfMainType);






                        }

                        finally
                        {
                            // Commits unless a shown progress window was cancelled, and only for a
                            // transaction created here; after a Cancel the transaction is left
                            // uncommitted.
                            if (!Progress.IsShown || !Progress.WasTerminatedByUser)
                            {
                                if (_transactionWasEmptyAndWasInitalizedHere)
                                {
                                    TransactionUtilities.Commit(_tr);
                                }
                            }

                            if (Progress.IsShown)
                            {
                                Progress.Hide(true);
                            }
                        }






                    }

                }

            }
            catch (Exception e)
            {

            }


        }

        /// <summary>
        /// Uses the main assembly's instance configuration when it is flagged as one, otherwise all
        /// cached dimensioning configs of the document. The workshop manager comes from that
        /// configuration or from the assembly configuration, and nothing is updated when neither
        /// exists or detail views are deferred to another command.
        /// </summary>
        private void UpdateFreeDetailViewsForSecondaryAssemblies()
        {
            try
            {

                var config = AssemblyInfo.GetInstanceConfiguration(_mainAssemblyAndCopies.MainAssemblie);
                var dimensioningConfigs = config != null && config.IsInstanceConfiguration
                    ? config.DimensionConfigurations
                    : SmartAssembliesCache.GetAllDimensioningConfigsFull(_mainAssemblyAndCopies.MainAssemblie.Document);

                DefaultWorkShopmanager defaultWorkShopmanager;
                if (config != null)
                {
                    defaultWorkShopmanager = config.Configuration;
                }
                else
                {
                    defaultWorkShopmanager = AssemblyInfo.GetAssemblyConfiguration(_mainAssemblyAndCopies.MainAssemblie);
                }

                if (defaultWorkShopmanager != null && !defaultWorkShopmanager.AssemblyViewsConfig.CreateDetailViewsLaterWithOtherCommand)
                {
                    SmartAssembliesMultiAssemblyPlusFreeDetailViewsManager assemblyManage =
                        new SmartAssembliesMultiAssemblyPlusFreeDetailViewsManager(
                            new UIDocument(_mainAssemblyAndCopies.MainAssemblie.Document), _mainAssemblyAndCopies.MainAssemblie, defaultWorkShopmanager,
                            GenerateCreateDimensionsCallBack.Invoke(dimensioningConfigs, _tr, _mainAssemblyAndCopies.MainAssemblie.Document));
                    // Only the copies are passed; the main assembly's views are not rebuilt here.
                    assemblyManage.UpdateSecondaryOnly(_mainAssemblyAndCopies.AllAssembliesOfMainType.Where(x => x.Id != _mainAssemblyAndCopies.MainAssemblie.Id).ToList());
                }


            }
            catch (Exception e)
            {

            }

        }

        /// <summary>
        /// The main assembly is expected to own assembly views; if the current one owns none, the
        /// group is rebuilt with the assembly that does, and the cached type name follows it.
        /// </summary>
        private void CheckAndFixSituationWhenMainAssemblieJumpedToOtherAssembly()
        {
            try
            {

                if (_mainAssemblyAndCopies.MainAssemblie.GetAllAssemblyViews().Count == 0)
                {
                    _mainAssemblyAndCopies = new MainAssemblyAndCopies(_mainAssemblyAndCopies.MainAssemblie, FramingAssemblyManagerUtils.GetMainAssemblieByOwningViews);
                    _mainAssemblyTypeName = _mainAssemblyAndCopies.MainAssemblie.AssemblyTypeName;
                }



            }
            catch (Exception e)
            {

            }


        }



        /// <summary>
        /// Returns true for Yes. Closing the dialog without a button, or pressing Cancel, sets
        /// WasTerminatedByUser so the callers stop. The progress window is
        /// hidden while the dialog is open so it cannot cover it.
        /// </summary>
        public static bool PromtUserToMakeNewOrEqualizeToMain(AssemblyInstance ass, out bool useAnswerForNextConflicts)
        {
            Element mainAssemblieFrame = ass.GetMainElementOfAssembly();
            string mark = mainAssemblieFrame.GetMark();

            // The question is composed from two localized templates filled with the type name,
            // category, family and type, and mark.
            string question = string.Format(Localization.GetString("globalMessageSecondaryAssemblyChangedBase"), ass.AssemblyTypeName, mainAssemblieFrame.Category.Name, mainAssemblieFrame.GetFamilyAndTypeName(false), mark) +
                              "\n\n" + string.Format(Localization.GetString("globalMessageSecondaryAssemblyChangedDetail"), mark);

            // The same values go to the WPF template; the name option is offered only when the
            // mark is not already used as an assembly type name in the document.
            var msgData = new SmartAssembliesMessageData()
            {
                Zero = ass.AssemblyTypeName,
                One = mainAssemblieFrame.Category.Name,
                Two = mainAssemblieFrame.GetFamilyAndTypeName(false),
                Three = mark,
                Four = "has new members.",
                Five = mark,
                AssemblyNameCanBeSetToDesired = AssemblyUtils.IsAssemblyTypeNameUnocuppied(ass.Document, mark)
            };

            useAnswerForNextConflicts = false;

            bool progressIsShown = false;
            if (Progress.IsShown)
            {
                progressIsShown = true;
                Progress.Hide(false);
            }

            MessageBoxExInfo msgBoxInfo = new MessageBoxExInfo();

            msgBoxInfo.FormOwner = new RevitOwnerWindowHandler();


            msgBoxInfo.Text = question;
            msgBoxInfo.Title = ConfigAppDomain.GetComponentDisplayName();
            msgBoxInfo.Icon = MessageBoxExIcons.Question;

            msgBoxInfo.Buttons = new List<MessageBoxExButton>
                {new MessageBoxExButton("Yes", "_"+Localization.GetString("globalCaptionYes")), new MessageBoxExButton("No", "_"+Localization.GetString("globalCaptionNo")), new MessageBoxExButton("Cancel", "_"+Localization.GetString("buttonCancel"))};

            msgBoxInfo.UseOptionCheck = true;
            msgBoxInfo.OptionCheckValue = false;
            msgBoxInfo.OptionCheckText = Localization.GetString("globalCaptionUseForNextConflict");

            string btn = MessageBoxExWPF.Show(msgBoxInfo, msgData);
            // The option box value is read whatever button was pressed, so a ticked box is
            // reported with Cancel too.
            useAnswerForNextConflicts = msgBoxInfo.OptionCheckValue.Value;

            // An empty result means the dialog closed without a button and is handled exactly like
            // Cancel.
            if (string.IsNullOrWhiteSpace(btn))
            {
                btn = "Cancel";
                Progress.WasTerminatedByUser = true;
            }

            if (btn == "Cancel")
            {
                Progress.WasTerminatedByUser = true;
            }

            // The progress window is shown again only if it was visible before the dialog.
            if (progressIsShown)
            {
                Progress.Show(false);
            }

            return btn == "Yes";
        }

        /// <summary>
        /// Picks the main assembly by which assembly owns views, using the same rule as
        /// CheckAndFixSituationWhenMainAssemblieJumpedToOtherAssembly.
        /// </summary>
        public override AssemblyInstance GetMainAssemblie()
        {
            return FramingAssemblyManagerUtils.GetMainAssemblieByOwningViews(_mainAssemblyAndCopies.AllAssembliesOfMainType);
        }

        /// <summary>
        /// True exactly when at least one element would be added; the list comes back to the caller
        /// so it can be acted on without recomputing.
        /// </summary>
        public static bool WouldAssemblyChangeInThisUpdate(AssemblyInstance assembly, out List<Element> newMembers)
        {
            var includeOpeningsToAssembly = GetIncludeOpeningsToAssembly(assembly);
            newMembers = GetSmartAssembliesNewMembers(assembly, CurrentConfigIsT4R, includeOpeningsToAssembly);

            if (newMembers.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for a null assembly, a missing configuration or any exception while
        /// reading it.
        /// </summary>
        public static bool GetIncludeOpeningsToAssembly(AssemblyInstance assembly)
        {
            bool result = false;
            DefaultWorkShopmanager config = null;
            try
            {
                if (assembly != null)
                {
                    config = AssemblyInfo.GetAssemblyConfiguration(assembly);
                    if (config != null)
                    {
                        result = config.AssemblyViewsConfig.IncludeOpeningsToAssembly;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return result;
        }

        /// <summary>
        /// Computes the elements the assembly should contain from its main elements, the T4R switch
        /// and the openings flag, then keeps those whose Id is not among the current members; e.g.
        /// should contain {1,2,3}, has {1,2}, returns [3]. Any exception yields an empty list.
        /// </summary>
        public static List<Element> GetSmartAssembliesNewMembers(AssemblyInstance assembly, bool currentConfigIsT4R, bool includeOpeningsToAssembly)
        {
            var newMembers = new List<Element>();

            try
            {
                IEnumerable<Element> toMakeAssemblyHave = SmartAssemblyUtils.GetAssemblyElementsForCreateUpdateAssembly(assembly.GetMainElementsOfAssembly(out var assemblyMembers),
                    currentConfigIsT4R, includeOpeningsToAssembly, assembly.Id, true);
                newMembers = toMakeAssemblyHave.ToList().FindAll(x => assemblyMembers.All(y => y.Id != x.Id));
            }
            catch (Exception e)
            {
            }


            return newMembers;
        }

        #endregion

        /// <summary>
        /// Only acts when no transaction was supplied: it starts one with the assembly failure
        /// preprocessor, then CommitAndStartAgain leaves it open for the update. The ownership flag
        /// is set last, so it stays false if any step throws.
        /// </summary>
        private void InitIfEmptyTransaction(MainAssemblyAndCopies main)
        {
            if (_tr == null)
            {
                try
                {
                    _tr = new Transaction(main.MainAssemblie.Document, "Smart Assemblies");
                    IFailuresPreprocessor preproc = new AssemblyFailuresPreprocessor();
                    FailureHandlingUtilities.SetFailureHandling(ref _tr, preproc);
                    _tr.Start();
                    TransactionUtilities.CommitAndStartAgain(_tr);
                    _transactionWasEmptyAndWasInitalizedHere = true;
                }
                catch (Exception e)
                {
                }
            }
        }
    }
}
