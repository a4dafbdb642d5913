/*
 * Runs one command of a Revit add-in for cutting openings and placing duct accessories, chosen by
 * the action string the caller sets before calling Start. StartProtected first sets up culture,
 * app-domain settings, the user configuration folder and the shared-parameter file, then opens a
 * transaction group and a transaction on the active document. It then hands control to one private
 * command method, and that method's Result decides whether the transaction and the group are kept
 * or rolled back. Commands that open modeless or self-managed windows commit the transaction
 * before the form opens, so the form's own work falls outside this rollback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using Ac.Mui;
using Ac.Mui.Utils;
using Ac.Products;
using Ac.Products.Licence;
using EvmeVik.BimCore;
using EvmeVik.Common.Excecutors.AppDomainBasedStatic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.CommonControls;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.MepUtils;
using EvmeVik.Repository.Common;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Commands;
using EvmeVik.Revit.CutOpeningPro.DampersUtils;
using EvmeVik.Revit.CutOpeningPro.FailureHandling;
using EvmeVik.Revit.CutOpeningPro.Forms.DamperUI;
using EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers;
using EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpening.ViewModels;
using EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpening.Views;
using EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpenings;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.OpeningInterferenceReader;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.WPF;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies;
using EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig;
using EvmeVik.Revit.CutOpeningPro.Services.Providers;
using EvmeVik.Revit.CutOpeningPro.StructuralOpenings.Models.Services;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Revit.Extentions.Common.REX;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.Extentions.Nlm;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp;
using EvmeVik.Revit.WPFStyles;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.CutOpeningPro
{
    /// <summary>
    /// Holds the inputs of one command run in public fields that the caller fills in before Start.
    /// Result is read back afterwards. The two transaction fields carry document state from
    /// StartProtected into the command methods.
    /// </summary>
    internal class Core
    {
        /// <summary>
        /// Outcome of the last StartProtected run. It is set to Failed before dispatch and
        /// overwritten by the command branch that runs.
        /// </summary>
        public Result Result;
        public UIApplication uiApp;
        public string message;
        public ElementSet elements;
        /// <summary>
        /// Command key that StartProtected switches on. It is also passed to Localization.GetString
        /// to name the transaction group when a command succeeds.
        /// </summary>
        public string action;
        public string actionParam;
        /// <summary>
        /// A caller may supply this transaction. When it is null, StartProtected creates one with
        /// the failure preprocessor attached, and starts it only if its status is Uninitialized.
        /// </summary>
        public Transaction currentTransaction;
        /// <summary>
        /// Wraps every change made during one Start call, so a successful command can be
        /// assimilated into a single undo entry or the whole run rolled back together.
        /// </summary>
        private TransactionGroup _transactionGroup;

        public Core()
        {
        }

        /// <summary>
        /// Returns Succeeded only after a confirmed delete. A No answer, an empty document or any
        /// exception returns Cancelled, which makes StartProtected roll back the running
        /// transaction, so a failure partway through leaves no deletions behind.
        /// </summary>
        private Result DeleteAllOpenings()
        {
            try
            {
                // The second constructor argument is false here but left at its default in
                // JoinUnjoinOpenings.
                CoBimCoreManager bimCore = new CoBimCoreManager(uiApp, false);
                List<ElementPair> mepPairs = ElementPairCollection.ExtractExistingPairsFromDocument(bimCore.DocH);
                List<ElementPair> structuralPairs = StructuralElementPairCollection.ExtractExistingStructuralPairsFromDocument(bimCore.DocH);
                // The confirmation is asked when either list has entries. For example, two MEP
                // pairs and no structural pairs still reach the dialog.
                if (!CollectionUtils.IsNullOrEmpty(mepPairs) || !CollectionUtils.IsNullOrEmpty(structuralPairs))
                {
                    if (MessageBox.Show(Localization.GetString("messageAreYouSureYouWantToDeleteAllOpenings"), Localization.GetString("CommandDeleteAllOpenings"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // These calls are expected to fill each pair's oElement from the document.
                        // Pairs whose opening element cannot be found keep a null oElement and are
                        // filtered out below.
                        bimCore.BimParser.CollectElementsForElementPairs(mepPairs, false);
                        bimCore.DocH.CollectElementsForStructuralOpeningElementPairs(structuralPairs);
                        List<Element> openingsToDelete = new List<Element>();

                        // The null check is needed because the extractors may return null, and
                        // FindAll would throw on a null list. The result here is null when the
                        // pair list is null, and possibly empty when no pair has an element.
                        List<Element> mepOpenings = mepPairs != null
                            ? mepPairs.FindAll(x => x.oElement != null).Select(x => x.oElement).ToList()
                            : null;
                        if (!CollectionUtils.IsNullOrEmptyIList(mepOpenings))
                        {
                            openingsToDelete.AddRange(mepOpenings);
                        }

                        List<Element> structuralOpenings = structuralPairs != null
                            ? structuralPairs.FindAll(x => x.oElement != null).Select(x => x.oElement).ToList()
                            : null;
                        if (!CollectionUtils.IsNullOrEmptyIList(structuralOpenings))
                        {
                            openingsToDelete.AddRange(structuralOpenings);
                        }

                        // Elements are deleted first and the stored pair data for both kinds is
                        // cleared after. Every pair record is removed, even those whose element
                        // was not found.
                        DocumentUtils.DeleteElements(openingsToDelete, uiApp.ActiveUIDocument.Document);
                        ElementPairCollection.DeleteElementPairsData(uiApp.ActiveUIDocument.Document);
                        StructuralElementPairCollection.DeleteElementPairsData(uiApp.ActiveUIDocument.Document);
                        return Result.Succeeded;
                    }
                }
                else
                {
                    MessageBoxUtilities.ShowMessage1(Localization.GetString("messageNoInsertedOpenings"), MessageBoxIcon.Asterisk, true, false);
                }
            }
            catch
            {
            }
            return Result.Cancelled;
        }

        /// <summary>
        /// Shows the structural settings dialog modally and returns Cancelled whatever the user
        /// does. StartProtected therefore rolls back its transaction and group after this command.
        /// </summary>
        private Result StructuralConfigurationWPF()
        {
            new StructuralOpeningsSettingsMainView(ConstructStructuralOpeningSettingsMainModel())
            {
                Title = Localization.GetString("CommandStructuralOpeningsConfig")
            }.ShowDialog();
            return Result.Cancelled;
        }

        /// <summary>
        /// Builds the view model from a document container wrapping uiApp and the repository that
        /// StructuralOpeningsSettings constructs.
        /// </summary>
        private StructuralOpeningsSettingsMainViewModel ConstructStructuralOpeningSettingsMainModel()
        {
            DocumentContainer documentContainer = new DocumentContainer(uiApp);
            IRepository<StructuralOpeningsSettings> repository = StructuralOpeningsSettings.ConstructRepository();
            return new StructuralOpeningsSettingsMainViewModel(documentContainer, repository);
        }

        /// <summary>
        /// Returns Succeeded only when the window's dialog result is true. False or null both give
        /// Cancelled.
        /// </summary>
        private Result ConfigurationWPF()
        {
            // These instances are created and discarded before the window is built.
            new CommonControlsHack();
            new WpfStylesHack();
            // The tree view model is built from the configuration returned by
            // ConfigurationVM.GetConfig.
            ConfigurationTreeWindowVM viewModel = new ConfigurationTreeWindowVM(ConfigurationVM.GetConfig());
            bool? dialogResult = TMainWindow2SCutOpeningShower.ShowForm(Localization.GetString("commandConfiguration"), viewModel, uiApp, EHelpWeb.GetHelpURL());
            if (dialogResult == true)
            {
                return Result.Succeeded;
            }
            return Result.Cancelled;
        }

        /// <summary>
        /// Lets the user map duct-accessory (damper) types to hosting element types in a grid form.
        /// It is static so InsertUpdateFireDampersWithReport can pass it as the browse window's
        /// edit function. Each early exit hides the progress display before its message box. It
        /// returns Succeeded only when the form closes with OK.
        /// </summary>
        internal static Result ConfigureDampersByMappingTypes(UIApplication uiApplication)
        {
            try
            {
                ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"));
                // Hosting types are gathered with GetValidHostingElementTypesFromAllDocuments,
                // starting from the active document. With no hosting types there is nothing to map
                // against, so the last else branch shows a message.
                List<Element> hostingTypes = ElementTypeCollector.GetValidHostingElementTypesFromAllDocuments(uiApplication.ActiveUIDocument.Document);
                if (!CollectionUtils.IsNullOrEmptyIList(hostingTypes))
                {
                    List<Element> damperTypes = DamperUtils.GetDamperElementTypes(uiApplication.ActiveUIDocument.Document);
                    if (!CollectionUtils.IsNullOrEmptyIList(damperTypes))
                    {
                        // Dampers are grouped by connector profile shape. Each group becomes one
                        // mapping column in the grid.
                        Dictionary<ConnectorProfileType, List<Element>> dampersByShape = DamperUtils.GroupDampersByShape(damperTypes);
                        if (!CollectionUtils.IsEmpty(dampersByShape))
                        {
                            using (FormDampersConfiguration form = new FormDampersConfiguration())
                            {
                                // The OK handler is wired before the form is configured, so OK
                                // runs the form's own bidData_OkClick.
                                form.bidData.OKClick += form.bidData_OkClick;
                                form.Name = GlobalParametersOpenings.FormName_DampersConfiguration;

                                List<MappingColumnData> mappingColumns = new List<MappingColumnData>();
                                // Each column is named after the enum member name of its shape.
                                // For example, round and rectangular damper types give two
                                // columns, "Round" and "Rectangular", each typed
                                // MappingElementInfo and carrying the element info built for that
                                // shape's types.
                                foreach (KeyValuePair<ConnectorProfileType, List<Element>> shapeGroup in dampersByShape)
                                {
                                    MappingColumnData columnData = new MappingColumnData(
                                        new DataColumn(Enum.GetName(typeof(ConnectorProfileType), shapeGroup.Key), typeof(MappingElementInfo)),
                                        MappingElementInfo.CreateMappingElementsInfo(shapeGroup.Key, shapeGroup.Value));
                                    mappingColumns.Add(columnData);
                                }

                                form.bidData.MappingColumnsData = mappingColumns;
                                form.bidData.ButtonSelectCategories.Visible = false;
                                form.Text = Localization.GetString("commandMapTypesToDuctAccesories");
                                form.bidData.LibraryLocation = LibraryUtilities.GetLibraryLocation(uiApplication.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), true);
                                form.bidData.AllowMultiCategory = true;
                                form.bidData.DocumentHolder = new DocumentContainer(uiApplication);
                                // The COPseudoUID column is kept in the table but hidden from
                                // view. The mapping column names are then added as extra visible
                                // columns.
                                form.bidData.BidDataHolder.HiddenColumns = new List<string> { "COPseudoUID" };
                                if (!CollectionUtils.IsNullOrEmptyIList(mappingColumns))
                                {
                                    form.bidData.BidDataHolder.AdditionalVisibleColumns = mappingColumns.Select(x => x.AdditionalColumn.ColumnName).ToList();
                                }
                                form.bidData.BidDataHolder.DocumentHolder = form.bidData.DocumentHolder;

                                List<Category> categories = CategoryUtils.ExtractAvailableCategoriesFromElements(hostingTypes);
                                // Restricts the form to the categories found on the hosting types,
                                // stored as integer category ids.
                                form.bidData.BidDataHolder.PredefinedCategories = new HashSet<int>(categories.Select(x => x.Id.IntegerValue));
                                form.bidData.BidDataHolder.FormDefaultGrouping = GlobalParametersOpenings.DefaultInitialDampersConfigurationGrouping();
                                form.bidData.BidDataHolder.FormDefaultParameters = GlobalParametersOpenings.DefaultInitialDampersConfigurationParameters();
                                form.bidData.InitializeCommandsManager(new BidDataMenuCommands_DampersConfiguration(form.bidData));
                                // The content controllers are set up with the parameter and
                                // grouping file names for this form before AllElements is filled
                                // and the table is built.
                                form.bidData.InitializeContentControllers(false, false, false, GlobalParametersOpenings.File_sp_ParameterDampersConfiguration, GlobalParametersOpenings.File_grouping_DampersConfiguration, "");
                                form.bidData.BidDataHolder.AllElements = ElementInfoCS.ConvertElementsToElementInfoCSList(uiApplication.ActiveUIDocument.Document, hostingTypes, true, null, null, false);
                                form.bidData.BidDataHolder.BuildTable(true, false);

                                // The mapping already saved for the document is read and applied
                                // only after BuildTable, so the form opens with the previous
                                // selections filled into the table built from AllElements.
                                MappingInfo mappingInfo = MappingPersistance.ReadDampertMappingInfoForDocument(uiApplication.ActiveUIDocument.Document);
                                form.bidData.AddDampersConfigurationColumnsAndFillInitialData(mappingInfo);
                                form.bidData.UpdateTree();
                                // The progress display is hidden before the modal form opens. The
                                // trailing Hide below covers every path that does not return
                                // Succeeded.
                                ProgressUtilities.Hide();
                                if (form.ShowDialog() == DialogResult.OK)
                                {
                                    return Result.Succeeded;
                                }
                            }
                        }
                        else
                        {
                            ProgressUtilities.Hide();
                            MessageBox.Show(Localization.GetString("messageNoDuctAccesoriesWereFound"), Localization.GetString("commandMapTypesToDuctAccesories"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    else
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageNoDuctAccesoriesWereFound"), Localization.GetString("commandMapTypesToDuctAccesories"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    ProgressUtilities.Hide();
                    MessageBox.Show(Localization.GetString("messageNoSupportedHostElements"), Localization.GetString("commandMapTypesToDuctAccesories"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(ex.Message, Localization.GetString("commandMapTypesToDuctAccesories"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            ProgressUtilities.Hide();
            return Result.Cancelled;
        }

        /// <summary>
        /// When the form-check call returns true for the structural insert/modify form name, no
        /// second form is created and Cancelled is returned. Otherwise the result comes from the
        /// show manager once its data has been set up from the library location.
        /// </summary>
        private Result InsertUpdateStructuralOpenings(ConfigurationVM config)
        {
            if (FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron(GlobalParametersOpenings.FormName_InsertModifyStructuralOpenings))
            {
                return Result.Cancelled;
            }
            // The library location depends on the active document's display unit system and the
            // installed component library folder.
            string libraryLocation = LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), true);
            StructuralOpeningsShowManger showManager = new StructuralOpeningsShowManger(uiApp, config);
            if (showManager.InitFormData(libraryLocation))
            {
                return showManager.ShowInsertModifyStructuralOpeningsForm();
            }
            return Result.Cancelled;
        }

        /// <summary>
        /// Works on the MEP pairs the user has selected and runs them through a join/unjoin chain.
        /// Newly produced pairs are appended to the existing list, and the full list is saved back
        /// to the project document. StartProtected commits its own transaction before calling this,
        /// so the transaction started here through DocH is a separate one.
        /// </summary>
        private Result JoinUnjoinOpenings(ConfigurationVM config)
        {
            CoBimCoreManager bimCore = new CoBimCoreManager(uiApp);
            List<ElementPair> existingPairs = ElementPairCollection.ExtractExistingPairsFromDocument(bimCore.DocH);
            if (!CollectionUtils.IsNullOrEmpty(existingPairs))
            {
                // When the selection matches no existing pair, the method returns Cancelled before
                // any transaction is started.
                List<ElementPair> selectedPairs = new OpeningsFromSelectionProvider(existingPairs, bimCore).Provide();
                if (!CollectionUtils.IsNullOrEmptyIList(selectedPairs))
                {
                    bimCore.DocH.StartTransaction(Localization.GetString("commandJoinUnjoinOpenings"), new FailureHandlingPreprocessor(bimCore.DocH.UiApp), null);
                    // Opening families are loaded inside the new transaction before the inserter
                    // is built.
                    CutDocumentManager.LoadOpeningFamilies(bimCore.DocH.Doc);
                    IValueProvider<ElementPair, OpeningCreationResult> openingInserter = new OpeningInserterFactory().Construct(bimCore);
                    // The chain gets a provider that recalculates pairs and fills in their info,
                    // plus the inserter. Its Construct call then processes the selected pairs
                    // against the full existing list.
                    List<ElementPair> processedPairs = new OpeningJoinUnjoinChainFactory(
                            new RecalculatedPairProvider(bimCore, new PairInfoFillerProvider(bimCore)),
                            openingInserter)
                        .Construct(bimCore)
                        .ProcessOpenings(selectedPairs, existingPairs);
                    if (!CollectionUtils.IsNullOrEmptyIList(processedPairs))
                    {
                        // SavePairs receives the existing pairs plus the processed ones, so
                        // existingPairs must still hold every stored pair at this point.
                        existingPairs.AddRange(processedPairs);
                        ElementPairCollection.SavePairs(bimCore.DocH.CurrentProjectDocument, existingPairs);
                        bimCore.DocH.CommitTransaction(false, false);
                        return Result.Succeeded;
                    }
                    // When nothing was processed, the transaction is committed with the first
                    // argument true instead of false, and the method falls through to Cancelled.
                    bimCore.DocH.CommitTransaction(true, false);
                }
            }
            else
            {
                MessageBox.Show(Localization.GetString("messageNoInsertedOpenings"), CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return Result.Cancelled;
        }

        /// <summary>
        /// Loops over interference XML files. Cancelling the file browser returns Cancelled. A file
        /// whose form data sets up returns the form's result. A file that fails setup asks whether
        /// to pick another one, and answering No ends with Succeeded.
        /// </summary>
        private Result InsertModifyOpenings(ConfigurationVM config)
        {
            if (FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron(GlobalParametersOpenings.FormName_InsertModifyOpenings))
            {
                return Result.Cancelled;
            }
            string libraryLocation = LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), true);
            // The selected-family configuration is read from the user configuration folder for the
            // document's unit system. When its families cannot be matched against the library, the
            // command stops with a message that shows the library path.
            SelectedOpeningFamilyNames familyNames = SelectedOpeningFamilyNames.OpenConfig(ConfigManagerCutOpening.GetCOConfigurationsFolderPath(), uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
            if (!familyNames.ExtractAvailableFamiliesAndCheckSelected(libraryLocation))
            {
                MessageBox.Show(string.Format(Localization.GetString("messageNoFamiliesInLibrary"), libraryLocation), CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return Result.Cancelled;
            }
            do
            {
                BrowseInterferenceFile browseWindow = new BrowseInterferenceFile();
                browseWindow.FileFilter = "XML files (*.xml)|*.xml";
                browseWindow.HeaderForFileSelection = Localization.GetString("labelSelectInterferenceXMLCheckDataFile", "Select XML file from interference check report:");
                bool? dialogResult = browseWindow.ShowDialog();
                if (dialogResult != true)
                {
                    return Result.Cancelled;
                }
                // The chosen file path is read from HtmlFilePath even though the filter here is
                // for XML.
                string interferenceFilePath = browseWindow.HtmlFilePath;
                InsertModifyOpeningsShowManger showManager = new InsertModifyOpeningsShowManger(uiApp, config, interferenceFilePath);
                // The final false argument (true in OpeningsRevision) gives the same manager a
                // non-revision run that starts from the chosen interference file.
                if (showManager.InitFormData(familyNames, libraryLocation, false))
                {
                    return showManager.ShowInsertModifyOpeningsForm(false);
                }
            }
            while (MessageBox.Show(Localization.GetString("messageSelectAnotherFileQuestion"), CurrentPackage.Component.DisplayName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes);
            return Result.Succeeded;
        }

        /// <summary>
        /// Same family check as InsertModifyOpenings, but with no interference file: an empty path
        /// and the revision flag true are passed to the show manager.
        /// </summary>
        private Result OpeningsRevision(ConfigurationVM config)
        {
            if (FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron(GlobalParametersOpenings.FormName_InsertModifyOpenings))
            {
                return Result.Cancelled;
            }
            string libraryLocation = LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), true);
            SelectedOpeningFamilyNames familyNames = SelectedOpeningFamilyNames.OpenConfig(ConfigManagerCutOpening.GetCOConfigurationsFolderPath(), uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
            if (!familyNames.ExtractAvailableFamiliesAndCheckSelected(libraryLocation))
            {
                MessageBox.Show(string.Format(Localization.GetString("messageNoFamiliesInLibrary"), libraryLocation), CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return Result.Cancelled;
            }
            InsertModifyOpeningsShowManger showManager = new InsertModifyOpeningsShowManger(uiApp, config, "");
            if (showManager.InitFormData(familyNames, libraryLocation, true))
            {
                return showManager.ShowInsertModifyOpeningsForm(true);
            }
            return Result.Cancelled;
        }

        /// <summary>
        /// Returns Cancelled on every path. The reader is opened later through the callback given
        /// to the browse manager, so this run's transaction rollback does not cover it.
        /// </summary>
        private Result ReadInterferenceDataElementsWithReportModelles()
        {
            if (FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron(GlobalParametersOpenings.FormName_ReadElementsModless))
            {
                return Result.Cancelled;
            }
            // A non-null static fBIF on BrowseHtmlShowManger also blocks a second launch, in
            // addition to the named-form check above.
            if (BrowseHtmlShowManger.fBIF != null)
            {
                return Result.Cancelled;
            }
            BrowseHtmlShowManger browseManager = new BrowseHtmlShowManger(uiApp, LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), true));
            browseManager.ShowReadHtmlForm(new Action<UIApplication, ModelDataAnalyzer, ConfigurationVM, string, string>(InvokeReaderForm));
            return Result.Cancelled;
        }

        /// <summary>
        /// Callback that the browse manager invokes with the analysed model data, configuration,
        /// report path and library location. It sets up a reader manager from them and shows the
        /// reader form.
        /// </summary>
        public static void InvokeReaderForm(UIApplication uiApp, ModelDataAnalyzer modelData, ConfigurationVM config, string htmlFilePath, string libraryLocation)
        {
            ReaderShowManger readerManager = new ReaderShowManger(uiApp, config, htmlFilePath);
            readerManager.InitFormData(modelData, libraryLocation);
            readerManager.ShowReadHtmlForm();
        }

        /// <summary>
        /// Needs a stored damper mapping with at least one entry. Without one, it shows a message
        /// and returns Cancelled.
        /// </summary>
        private Result InsertUpdateFireDampersWithReport()
        {
            if (FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron(GlobalParametersOpenings.FormName_InsertModifyDampers))
            {
                return Result.Cancelled;
            }
            MappingInfo mappingInfo = MappingPersistance.ReadDampertMappingInfoForDocument(uiApp.ActiveUIDocument.Document);
            if (mappingInfo != null && !CollectionUtils.IsNullOrEmptyIList(mappingInfo.MappingElementsInfo))
            {
                BrowseInterferenceFileWithReportDampers browseWindow = new BrowseInterferenceFileWithReportDampers();
                // The browse window can reopen the mapping editor through
                // ConfigureDampersByMappingTypes, which is why that method is static and takes
                // only a UIApplication.
                browseWindow.EditConfigFunction = ConfigureDampersByMappingTypes;
                browseWindow.HelpUrl = EHelpWeb.GetHelpURL();
                // The model data analyser is set up with the modeless domain name of the damper
                // show manager, the same name StartProtected passes to the task executor for this
                // command.
                browseWindow.InitModelDataAnalyzer(uiApp, mappingInfo, InsertModifyDampersShowManger.ModelessDomainName);
                if (browseWindow.ShowDialog().GetValueOrDefault())
                {
                    string libraryLocation = LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), true);
                    InsertModifyDampersShowManger showManager = new InsertModifyDampersShowManger(uiApp);
                    if (showManager.InitFormData(libraryLocation, browseWindow.ModelData, browseWindow.MappingConfiguration, browseWindow.HtmlFilePath))
                    {
                        return showManager.ShowInsertModifyOpeningsForm();
                    }
                }
                // Succeeded is also returned when the browse dialog is cancelled or the form data
                // fails to set up.
                return Result.Succeeded;
            }
            MessageBox.Show(Localization.GetString("messageMappingElementsNotFound"), Localization.GetString("commandInsertDuctAccesories"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return Result.Cancelled;
        }

        /// <summary>
        /// Returns Succeeded when the form data cannot be set up, and Cancelled only when the
        /// damper form is already open.
        /// </summary>
        private Result InsertUpdateFireDampers()
        {
            if (FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron(GlobalParametersOpenings.FormName_InsertModifyDampers))
            {
                return Result.Cancelled;
            }
            string libraryLocation = LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), true);
            InsertModifyDampersShowManger showManager = new InsertModifyDampersShowManger(uiApp);
            if (showManager.InitFormData(libraryLocation))
            {
                return showManager.ShowInsertModifyOpeningsForm();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Entry point. The licensing manager receives StartWithProtection as the callback that
        /// runs the command.
        /// </summary>
        public void Start()
        {
            LicencingManager.LaunchProtectedTool(StartWithProtection);
        }

        public void StartWithProtection()
        {
            StartProtected();
        }

        /// <summary>
        /// The order matters. The app domain and culture are set before any localized message, the
        /// user files are prepared before the configuration is read, and the transaction group
        /// starts before the transaction so the transaction's changes belong to the group.
        /// </summary>
        public void StartProtected()
        {
            // The culture is reset, the language is read from the app domain with "en" as the
            // default, and the decimal format is set to English, before any localized text or
            // number parsing.
            Culture.ResetCurrentCultureToOriginal();
            Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            Culture.SetEnglishDecimalNumberFormat();
            ConfigAppDomain.InitAppDomain(Localization.Language, Properties.Resources.ApplicationData_ProductD25, Properties.Resources.ApplicationData_SubProductD25, EHelpWeb.GetHelpURL(), CurrentPackage.Component.DisplayName);
            ConfigAppDomain.SetComponentName(CurrentPackage.Component.Definition.Name);
            ConfigAppDomain.SetComponentLibaryPath(LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation));
            ConfigAppDomain.SetValue("EvmeVik.Revit.Extentions.UseCurrentSharedFile", "true");
            // Windows Forms thread exceptions are routed to OnGuiUnhandedException, which reports
            // only UnauthorizedAccessException.
            Application.ThreadException += OnGuiUnhandedException;

            // The shared-parameter file lives in the tool's application data folder under a fixed
            // file name. The library location is resolved before OnAppStart, which copies from it.
            string libraryLocation = LibraryUtilities.GetLibraryLocation(uiApp.ActiveUIDocument.Document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation(CurrentPackage.ComponentLibraryLocation), false);
            string sharedFileLocation = Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), GlobalParametersOpenings.File_T4R_Cut_Opening_SharedParameters);
            OnAppStart(libraryLocation, sharedFileLocation);

            Result = Result.Failed;
            ConfigurationVM config = null;
            // These four actions skip loading a configuration, so config stays null for them, and
            // their modeless branches below are not taken.
            if (action != "commandConfiguration" && action != "commandMapTypesToDuctAccesories" && action != "commandInsertUpdateFireDampers" && action != "commandInsertStructuralOpenings")
            {
                if (GlobalParametersOpenings.PRO)
                {
                    config = ConfigManagerCutOpening.GetDefaultConfigStatic();
                    // The PRO build needs a saved default configuration. A missing one, or one
                    // still named "-- Select Configuration --", cancels before any transaction is
                    // opened.
                    if (config == null || config.ConfigurationName == "-- Select Configuration --")
                    {
                        MessageBox.Show(Localization.GetString("messagePleaseRunConfiguration"), CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Result = Result.Cancelled;
                        return;
                    }
                }
                else
                {
                    // The non-PRO build uses a bare configuration with modeless dialogs on, so the
                    // modeless branches below run for it.
                    config = new ConfigurationVM();
                    config.MainSettings = new MainSettingsVM();
                    config.MainSettings.UseModelessDialogs = true;
                }
            }

            // Returning here leaves Result as Failed. No group or transaction has been started
            // yet, so there is nothing to roll back.
            if (GlobalErrorHandler.HaveGlobalErrors())
            {
                return;
            }

            Localization.DebugMode = false;
            // The group is started before the transaction, so the transaction's changes belong to
            // the group and can be assimilated or rolled back with it.
            _transactionGroup = new TransactionGroup(uiApp.ActiveUIDocument.Document);
            _transactionGroup.Start(CurrentPackage.Component.DisplayName);
            if (currentTransaction == null)
            {
                currentTransaction = new Transaction(uiApp.ActiveUIDocument.Document);
                FailureHandlingOptions failureOptions = currentTransaction.GetFailureHandlingOptions();
                failureOptions.SetFailuresPreprocessor(new FailureHandlingPreprocessor(uiApp));
                // SetClearAfterRollback(true) asks Revit to clear the failure messages once the
                // transaction is rolled back.
                failureOptions.SetClearAfterRollback(true);
                currentTransaction.SetFailureHandlingOptions(failureOptions);
            }
            if (currentTransaction.GetStatus() == TransactionStatus.Uninitialized)
            {
                currentTransaction.Start(CurrentPackage.Component.DisplayName);
            }
            RevitExtensionsDynamicUpdate.TurnOffRevitExtensionsDynamicUpdate(uiApp.ActiveUIDocument.Document);

            try
            {
                // Three cases. If the library has the shared file and the user copy is missing, it
                // is copied. If neither exists, an empty user file is created. If the user copy
                // exists, it is left as is. Any IO error is ignored.
                string librarySharedFile = Path.Combine(libraryLocation, GlobalParametersOpenings.File_T4R_Cut_Opening_SharedParameters);
                if (File.Exists(librarySharedFile) && !File.Exists(sharedFileLocation))
                {
                    File.Copy(librarySharedFile, sharedFileLocation, true);
                }
                else if (!File.Exists(librarySharedFile) && !File.Exists(sharedFileLocation))
                {
                    File.Create(sharedFileLocation).Dispose();
                }
            }
            catch
            {
            }

            try
            {
                // The timer of the current package is reset on every run, before the selected
                // command executes.
                Nl.ResetTimer(CurrentPackage.Package);
                switch (action)
                {
                    case "commandSmartDimensions":
                        try
                        {
                            // Registers InitSmartDimensions as the factory for external items, so
                            // the async view builds its items from this package's Smart Dimensions
                            // folders.
                            ItemsProviderFactory.ExternalItemsProviderFactory = InitSmartDimensions;
                            Result = new OpenAsyncView(false, (BitmapImage)null, (IAsyncViewMainVM)null).Start(uiApp);
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case "commandConfiguration":
                        Result = ConfigurationWPF();
                        break;
                    case "CommandStructuralOpeningsConfig":
                        Result = StructuralConfigurationWPF();
                        break;
                    case "commandReadElements":
                        // For modeless commands the task executor is pointed at the form manager's
                        // queue, and the transaction is committed before the form opens. The
                        // form's later work then runs through the queue, outside the rollback that
                        // follows the switch.
                        if (config != null && config.MainSettings.UseModelessDialogs)
                        {
                            TaskExecutor.SetModellesTaskExecutor(ReaderShowManger.EnqueueTask, ReaderShowManger.ModelessDomainName);
                            try
                            {
                                currentTransaction.Commit();
                            }
                            catch
                            {
                            }
                        }
                        Result = ReadInterferenceDataElementsWithReportModelles();
                        break;
                    case "CommandInsertModifyOpenings":
                        if (config != null && config.MainSettings.UseModelessDialogs)
                        {
                            TaskExecutor.SetModellesTaskExecutor(InsertModifyOpeningsShowManger.EnqueueTask, InsertModifyOpeningsShowManger.ModelessDomainName);
                            try
                            {
                                currentTransaction.Commit();
                            }
                            catch
                            {
                            }
                        }
                        // In the non-PRO build config was a bare placeholder used only for the
                        // modeless flag, so InsertModifyOpenings receives null instead.
                        if (!GlobalParametersOpenings.PRO)
                        {
                            config = null;
                        }
                        Result = InsertModifyOpenings(config);
                        break;
                    case "CommandDeleteAllOpenings":
                        Result = DeleteAllOpenings();
                        break;
                    case "commandMepOpeningsRevision":
                        if (config != null && config.MainSettings.UseModelessDialogs)
                        {
                            TaskExecutor.SetModellesTaskExecutor(InsertModifyOpeningsShowManger.EnqueueTask, InsertModifyOpeningsShowManger.ModelessDomainName);
                            try
                            {
                                currentTransaction.Commit();
                            }
                            catch
                            {
                            }
                        }
                        Result = OpeningsRevision(config);
                        break;
                    case "CommandJoinUnjoinOpenings":
                        // This command is always committed first, because JoinUnjoinOpenings
                        // starts and commits its own transaction through DocH.
                        try
                        {
                            currentTransaction.Commit();
                        }
                        catch
                        {
                        }
                        Result = JoinUnjoinOpenings(config);
                        break;
                    case "commandInsertStructuralOpenings":
                    case "commandInsertUpdateStructuralOpenings":
                        if (config != null && config.MainSettings.UseModelessDialogs)
                        {
                            TaskExecutor.SetModellesTaskExecutor(StructuralOpeningsShowManger.EnqueueTask, StructuralOpeningsShowManger.ModelessDomainName);
                            try
                            {
                                currentTransaction.Commit();
                            }
                            catch
                            {
                            }
                        }
                        Result = InsertUpdateStructuralOpenings(config);
                        break;
                    case "commandMapTypesToDuctAccesories":
                        try
                        {
                            currentTransaction.Commit();
                        }
                        catch
                        {
                        }
                        Result = ConfigureDampersByMappingTypes(uiApp);
                        break;
                    case "commandInsertUpdateFireDampers":
                        // The damper command sets its task executor with no configuration check,
                        // since config is never loaded for this action.
                        TaskExecutor.SetModellesTaskExecutor(InsertModifyDampersShowManger.EnqueueTask, InsertModifyDampersShowManger.ModelessDomainName);
                        try
                        {
                            currentTransaction.Commit();
                        }
                        catch
                        {
                        }
                        Result = InsertUpdateFireDampersWithReport();
                        break;
                }

                Ac.ProgressBar.Progress.Hide();

                // Whatever the command did not commit itself is finished here. A Succeeded result
                // commits a still-started transaction, and any other result rolls it back. A
                // transaction that was already committed is left untouched.
                try
                {
                    if (Result == Result.Succeeded)
                    {
                        if (currentTransaction != null && currentTransaction.GetStatus() == TransactionStatus.Started)
                        {
                            currentTransaction.Commit();
                        }
                    }
                    else if (currentTransaction != null && currentTransaction.GetStatus() == TransactionStatus.Started)
                    {
                        currentTransaction.RollBack();
                    }
                }
                catch
                {
                }

                if (Result == Result.Succeeded)
                {
                    try
                    {
                        // The group is named after the localized action string, except for these
                        // three action names, which keep the component display name given at
                        // Start.
                        if (action != "AddOpenings" && action != "ReadElements" && action != "ShowOpenings")
                        {
                            _transactionGroup.SetName(Localization.GetString(action));
                        }
                        // Assimilation merges the group's committed transactions into one undo
                        // entry. A non-Succeeded result rolls back the whole group instead.
                        _transactionGroup.Assimilate();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        _transactionGroup.RollBack();
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception)
            {
                // On an exception escaping dispatch, the transaction is rolled back if it is
                // Started or Proceed, then the group is rolled back. Result keeps whatever value
                // it had when the exception was thrown.
                if (currentTransaction.GetStatus() == TransactionStatus.Started || currentTransaction.GetStatus() == TransactionStatus.Proceed)
                {
                    try
                    {
                        currentTransaction.RollBack();
                    }
                    catch
                    {
                    }
                }
                try
                {
                    _transactionGroup.RollBack();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Prepares the library type for metric or imperial from the document, then builds the
        /// Smart Dimensions item provider from the two folder paths below.
        /// </summary>
        private static ItemsProvider InitSmartDimensions(UIApplication uiApp)
        {
            FramingStartupUtils.InitalizeLibraryTypeByMetricImperial(uiApp.ActiveUIDocument.Document);
            return SmartDimensionsCompositeRoot.InitSmartDimensionsForSmartAssemblies(uiApp, GetPathWithoutMetricImperialPrefix(), GetSmartDimnsionsInSmartAssembliesAppSettingsPath(), false);
        }

        /// <summary>
        /// Gives "&lt;configurations folder&gt;\Smart Dimensions". It is the same for metric and
        /// imperial documents, because no unit prefix is added.
        /// </summary>
        public static string GetPathWithoutMetricImperialPrefix()
        {
            return Path.Combine(ConfigManagerCutOpening.GetCOConfigurationsFolderPath(), "Smart Dimensions");
        }

        /// <summary>
        /// Gives "&lt;configurations folder&gt;\Smart Dimensions\Settings", one level below the
        /// path above.
        /// </summary>
        public static string GetSmartDimnsionsInSmartAssembliesAppSettingsPath()
        {
            return Path.Combine(ConfigManagerCutOpening.GetCOConfigurationsFolderPath(), "Smart Dimensions", "Settings");
        }

        /// <summary>
        /// The PRO build first seeds the user configuration folder from the library. Both builds
        /// then read the family-name configuration so the folder and that configuration exist
        /// before any command runs.
        /// </summary>
        private void OnAppStart(string libaryLocation, string sharedFileLocation)
        {
            if (GlobalParametersOpenings.PRO)
            {
                CopyConfigurationFiles(libaryLocation, sharedFileLocation);
            }
            CopyFamilyNamesConfig(libaryLocation);
        }

        /// <summary>
        /// The configurations folder is created when missing before OpenConfig is called with it.
        /// Any error is ignored, so startup continues.
        /// </summary>
        private void CopyFamilyNamesConfig(string libraryPath)
        {
            try
            {
                string configurationsFolder = ConfigManagerCutOpening.GetCOConfigurationsFolderPath();
                if (!Directory.Exists(configurationsFolder))
                {
                    Directory.CreateDirectory(configurationsFolder);
                }
                SelectedOpeningFamilyNames.OpenConfig(configurationsFolder, uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies each library configuration into the user folder only when no file of that name
        /// exists there, so user edits are never overwritten. A missing or empty Configs folder in
        /// the library ends the method at once.
        /// </summary>
        private void CopyConfigurationFiles(string libraryPath, string sharedFileLocation)
        {
            try
            {
                List<DeserializedObjectFromFile<ConfigurationVM>> libraryConfigs = new SerializedTypeProvider(Path.Combine(libraryPath, "Configs")).GetObjectsAndFileInfoFromPath<ConfigurationVM>(true);
                if (CollectionUtils.IsNullOrEmptyIList(libraryConfigs))
                {
                    return;
                }

                string configurationsFolder = ConfigManagerCutOpening.GetCOConfigurationsFolderPath();
                if (!Directory.Exists(configurationsFolder))
                {
                    Directory.CreateDirectory(configurationsFolder);
                }

                foreach (DeserializedObjectFromFile<ConfigurationVM> libraryConfig in libraryConfigs)
                {
                    try
                    {
                        string fileName = Path.GetFileName(libraryConfig.FileInformation.Name);
                        // Target is the user folder plus the bare file name. For example, a
                        // library file named "MyConfig.xml" is skipped when the user folder
                        // already holds "MyConfig.xml".
                        string targetPath = Path.Combine(configurationsFolder, Path.GetFileName(fileName));
                        if (File.Exists(targetPath))
                        {
                            continue;
                        }
                        // The default configuration is not copied. Its deserialized object gets
                        // SharedParametersPath set to the user shared file, and Persist("") is
                        // then called on it.
                        if (fileName == "DefaultConfiguration.xml")
                        {
                            try
                            {
                                if (libraryConfig.Item.MainSettings != null)
                                {
                                    libraryConfig.Item.MainSettings.SharedParametersPath = sharedFileLocation;
                                    libraryConfig.Item.Persist("");
                                }
                            }
                            catch
                            {
                            }
                            continue;
                        }
                        // Each file is wrapped in its own try, so one failed copy does not stop
                        // the rest of the loop.
                        File.Copy(libraryConfig.FileInformation.FullName, targetPath, true);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handler added to Application.ThreadException in StartProtected. It passes the exception
        /// on for reporting.
        /// </summary>
        public static void OnGuiUnhandedException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception);
        }

        /// <summary>
        /// Only UnauthorizedAccessException shows a message box, titled with the component name.
        /// Any other exception, or a non-exception object, produces no output.
        /// </summary>
        private static void HandleUnhandledException(object o)
        {
            Exception exception = o as Exception;
            if (exception is UnauthorizedAccessException)
            {
                MessageBox.Show(exception.Message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
