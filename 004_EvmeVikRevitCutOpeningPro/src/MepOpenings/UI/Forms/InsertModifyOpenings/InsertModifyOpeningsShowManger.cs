/*
 * Builds the insert/modify openings form and then shows it, in two calls that must come in order.
 * InitFormData reads the document's openings through ReadModelData, builds the inserter, the join,
 * unjoin and updater chains and the form, and fills the form's table either from the stored pairs
 * (revision) or from the XML report. It returns false when there is nothing to show.
 * ShowInsertModifyOpeningsForm works only on the formInsertModify field that a successful
 * InitFormData leaves set. The configuration from the constructor is shared by the model data, the
 * updater factory and the form, and it fixes FormDialogType once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using EvmeVik.Revit.CutOpeningPro.Forms;
using EvmeVik.Global;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.MainChangeProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings
{
    /// <summary>
    /// Builds the insert/modify openings form and shows it. From an interference XML report the
    /// form offers the report's new pairs and the changes of those already inserted; in revision
    /// mode, without a report, the changes of the openings in the document. The form is modeless
    /// when the configuration asks for modeless dialogs (its work is then queued until Revit is
    /// idle), else a dialog inside the command's transaction.
    /// </summary>
    public class InsertModifyOpeningsShowManger : ModelessShowManger<InsertModifyOpeningsShowManger>
    {
        /// <summary>
        /// Set by InitFormData. It is disposed and set back to null when the report gives nothing
        /// to insert, so it is non-null only after InitFormData returned true.
        /// </summary>
        public FormInsertModifyOpenings formInsertModify;
        private readonly ConfigurationVM _config;
        private readonly string _interferenceFilePath;

        /// <summary>
        /// Fixed in the constructor. It is Modeless only when config, its MainSettings and
        /// UseModelessDialogs are all present and true, so a null config falls back to Dialog.
        /// </summary>
        public FormDialogType FormDialogType;

        /// <summary>
        /// The domain of the form's queued work; the model data's own write-backs use it too.
        /// </summary>
        public static string ModelessDomainName = "FE6C0A37-F059-4377-94BF-753AECBDC713";

        public InsertModifyOpeningsShowManger(UIApplication uiApp, ConfigurationVM config, string interferenceFilePath)
        {
            // This single document holder is passed to the model data, to every factory built in
            // InitFormData, and to the form's table.
            _docHolder = new CoBimCoreManager(uiApp, false);
            _config = config;
            _interferenceFilePath = interferenceFilePath;
            FormDialogType = config != null && config.MainSettings != null && config.MainSettings.UseModelessDialogs
                ? FormDialogType.Modeless
                : FormDialogType.Dialog;
        }

        /// <summary>
        /// The model data the form starts from: the openings stored in the document; in revision
        /// mode with their changes found.
        /// </summary>
        public ModelDataAnalyzer ReadModelData(bool revision)
        {
            // The Mode set here is what the XML branch of InitFormData later compares with
            // UpdateFromXmlImport.
            var modelData = new ModelDataAnalyzer(_docHolder) { Mode = revision ? WorkMode.Revision : WorkMode.Insert };
            modelData.ModelessDomainName = ModelessDomainName;
            // InsertedPairs may come back null or empty; both checks after this treat the two
            // cases alike through IsNullOrEmptyIList.
            modelData.ExtractExistingPairsFromDocument();
            if (revision && !CollectionUtils.IsNullOrEmptyIList(modelData.InsertedPairs))
            {
                // The pairs' elements are collected before DefineElementChanges, so change
                // detection compares against the current elements. The step is skipped when there
                // are no inserted openings.
                _docHolder.BimParser.CollectElementsForElementPairs(modelData.InsertedPairs, true);
                modelData.DefineElementChanges(_config, modelData.InsertedPairs);
            }
            return modelData;
        }

        /// <summary>
        /// False, after a message, when there is nothing to show: in revision mode no opening in
        /// the document, else a report giving neither new pairs nor changes.
        /// </summary>
        public bool InitFormData(SelectedOpeningFamilyNames familyNames, string libraryLocation, bool revision)
        {
            // In revision mode an empty result stops here, before any factory or form exists, so
            // nothing needs disposing.
            ModelDataAnalyzer modelData = ReadModelData(revision);
            if (revision && CollectionUtils.IsNullOrEmptyIList(modelData.InsertedPairs))
            {
                MessageBox.Show(Ac.Mui.Localization.GetString("messageNoInsertedOpenings"), CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // Family names are optional. When they are given, they are set as global constants
            // before the factories below are built; null skips this.
            familyNames?.AssignGlobalConstants();

            // The updater factory gets the change providers built for this configuration and a
            // provider that picks the main change by priority.
            IFactory<IOpeningUpdateProvider, OpeningUpdaterFactoryArgs> updaterFactory = new OpeningUpdaterFactory(_docHolder, _config,
                new MepOpeningChangesProviderFactory(_config).Construct(_docHolder), new MainChangeByPriorityProvider());
            // One inserter instance is shared by the form and the unjoin chain.
            var openingInserter = new OpeningInserterFactory().Construct(_docHolder);
            formInsertModify = new FormInsertModifyOpenings(
                openingInserter,
                new OpeningAutoJoinChainFactoryByOffset().Construct(_docHolder),
                new OpeningJoinChainFactory().Construct(_docHolder),
                new OpeningUnjoinChainFactory(new RecalculatedPairProvider(_docHolder, new PairInfoFillerProvider(_docHolder)), openingInserter).Construct(_docHolder),
                updaterFactory);
            formInsertModify.Name = GlobalParametersOpenings.FormName_InsertModifyOpenings;
            formInsertModify.Text = Ac.Mui.Localization.GetString(revision ? "commandMepOpeningsRevision" : "CommandInsertModifyOpenings");

            // All of these fields are set before InitializeCommandsManager and
            // InitializeContentControllers run further down.
            var bidData = formInsertModify.bidData;
            bidData.COData = modelData;
            bidData.CONFIG = _config;
            bidData.ModelessDomainName = ModelessDomainName;
            bidData.ITreeViewController = new TreeViewControllerOpeningsByCuttingElement(bidData);
            bidData.LibraryLocation = libraryLocation;
            bidData.AllowMultiCategory = true;
            bidData.DocumentHolder = _docHolder.DocH;
            bidData.ButtonSelectCategories.Visible = false;
            // The pair GUID and pseudo-UID columns stay in the table data but are not shown.
            bidData.BidDataHolder.HiddenColumns = new List<string> { GlobalParametersOpenings.ColumnName_PairGuid, "COPseudoUID" };
            bidData.BidDataHolder.DocumentHolder = bidData.DocumentHolder;
            bidData.BidDataHolder.FormDefaultGrouping = GlobalParametersOpenings.DefaultInitialGrouping();
            bidData.BidDataHolder.FormDefaultParameters = GlobalParametersOpenings.DefaultInitialOpeningsParameters();
            bidData.BidDataHolder.AddAdditionalDataForTable = TableBuilderExtensions.AddMainOpeningsData;
            formInsertModify.InitializeXMLFileBrowseControl(familyNames, !revision, _interferenceFilePath);
            bidData.InitializeCommandsManager(null);
            bidData.InitializeContentControllers(false, false, false, GlobalParametersOpenings.File_sp_ParameterInsertModifyOpenings, GlobalParametersOpenings.File_grouping_InsertModifyOpenings);

            if (revision)
            {
                // In revision mode each stored pair gives a host row and a cutting-element row,
                // and a row is skipped when its element is missing. For example, 3 pairs with all
                // elements present give 6 rows.
                bidData.BidDataHolder.AllElements = modelData.InsertedPairs.ConvertElementPairsToElementInfoCSList(_docHolder.DocH.CurrentProjectDocument);
                bidData.BidDataHolder.BuildTable(false, false);
                bidData.UpdateTree();
            }
            else
            {
                // Outside revision the table comes from analyzing the report; the check below
                // reads modelData.ReadPairs after this call.
                bidData.AnalyzeXMLData(_interferenceFilePath, false);
                // No read pairs means there is nothing new to offer unless the mode is
                // UpdateFromXmlImport. The half-built form is then disposed and the field cleared
                // before returning false.
                if (CollectionUtils.IsNullOrEmptyIList(modelData.ReadPairs) && modelData.Mode != WorkMode.UpdateFromXmlImport)
                {
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageNoNewOpeningsPleaseSelectNewFile"), CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    formInsertModify.Dispose();
                    formInsertModify = null;
                    return false;
                }
            }
            // These run in both modes, only after the table has been filled, and the section box
            // uses the same domain as the form's queued work.
            bidData.InitializeDynamicSectionBox(ModelessDomainName, true);
            bidData.CreateShowOpeningHostCheckBox();
            return true;
        }

        /// <summary>
        /// Returns Succeeded once the form was shown in either mode. If formInsertModify is null,
        /// because InitFormData was not called or returned false, the first line throws and the
        /// result stays Cancelled.
        /// </summary>
        public Result ShowInsertModifyOpeningsForm(bool revision)
        {
            Result result = Result.Cancelled;
            try
            {
                // OK is hooked to the agree-and-proceed handler only here, so only a form that is
                // actually shown gets it.
                formInsertModify.bidData.OKClick += formInsertModify.buttonAgreeAndProceed_Click;
                if (FormDialogType == FormDialogType.Dialog)
                {
                    formInsertModify.ShowDialog();
                    // The work was done in the command's transaction: keep it.
                    result = Result.Succeeded;
                }
                else
                {
                    // Only the modeless form gets the localized buttonClose text on its cancel
                    // button; the dialog keeps its own label.
                    formInsertModify.bidData.ButtonCancel.Text = Ac.Mui.Localization.GetString("buttonClose");
                    ShowModeless(formInsertModify);
                    result = Result.Succeeded;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
