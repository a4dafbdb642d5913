using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using EvmeVik.Global;
using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpenings
{
    /// <summary>
    /// Builds the structural openings form from the windows and doors in structural hosts and the
    /// openings already stored, and shows it: modeless when the configuration asks for modeless
    /// dialogs (the form then opens its own transactions and its work is queued until Revit is
    /// idle), else as a dialog inside the command's transaction.
    /// </summary>
    public class StructuralOpeningsShowManger : ModelessShowManger<StructuralOpeningsShowManger>
    {
        public FormStructuralOpenings formStructuralOpenings;
        private readonly ConfigurationVM _config;

        public FormDialogType FormDialogType;

        public static string ModelessDomainName = "3C0D5C1E-6A8B-4F47-9E2D-7B5A1F0C8D64";

        public StructuralOpeningsShowManger(UIApplication uiApp, ConfigurationVM config)
        {
            _docHolder = new CoBimCoreManager(uiApp, false);
            _config = config;
            FormDialogType = config != null && config.MainSettings != null && config.MainSettings.UseModelessDialogs
                ? FormDialogType.Modeless
                : FormDialogType.Dialog;
        }

        /// <summary>
        /// False, after a message, when the model has no window or door in a structural host and
        /// no stored structural opening.
        /// </summary>
        public bool InitFormData(string libraryLocation)
        {
            return InitFormData(libraryLocation, StructuralOpeningsSettings.ConstructRepository().Load());
        }

        /// <summary>
        /// Builds the form with the given settings (those the structural openings settings window
        /// saves).
        /// </summary>
        public bool InitFormData(string libraryLocation, StructuralOpeningsSettings settings)
        {
            var modelData = new ModelDataAnalyzerOld(_docHolder);
            modelData.ModelessDomainName = ModelessDomainName;
            modelData.StructuralOpeningsInsertionConfig = settings;
            if (!modelData.ExtractStructuralPairs() || CollectionUtils.IsNullOrEmptyIList(modelData.InsertedPairs))
            {
                MessageBox.Show(Ac.Mui.Localization.GetString("messageNoStructuralOpeningsFound", "No windows or doors in structural hosts were found."),
                    Ac.Mui.Localization.GetString("commandInsertUpdateStructuralOpenings"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            modelData.DefineStructuralOpeningsElementChanges(modelData.InsertedPairs);

            formStructuralOpenings = new FormStructuralOpenings();
            // Only a modeless form owns its transactions; a dialog runs in the command's one.
            formStructuralOpenings.FormDialogType = FormDialogType == FormDialogType.Modeless ? FormDialogType.ExternalEventRequest : FormDialogType.Dialog;
            formStructuralOpenings.Name = GlobalParametersOpenings.FormName_InsertModifyStructuralOpenings;
            formStructuralOpenings.Text = Ac.Mui.Localization.GetString("commandInsertUpdateStructuralOpenings");

            UcBidDataCO bidData = formStructuralOpenings.bidData;
            bidData.COData = modelData;
            bidData.CONFIG = _config;
            bidData.ITreeViewController = new TreeViewControllerOpeningsByCuttingElement(bidData);
            bidData.LibraryLocation = libraryLocation;
            bidData.AllowMultiCategory = true;
            bidData.DocumentHolder = _docHolder.DocH;
            bidData.ButtonSelectCategories.Visible = false;
            bidData.BidDataHolder.HiddenColumns = new List<string> { GlobalParametersOpenings.ColumnName_PairGuid, "COPseudoUID" };
            bidData.BidDataHolder.DocumentHolder = bidData.DocumentHolder;
            bidData.BidDataHolder.FormDefaultGrouping = GlobalParametersOpenings.DefaultInitialStructuralGrouping();
            bidData.BidDataHolder.FormDefaultParameters = GlobalParametersOpenings.DefaultInitialStructuralOpeningsParameters();
            bidData.BidDataHolder.AddAdditionalDataForTable = TableBuilderExtensions.AddStructuralOpeningsData;
            bidData.InitializeCommandsManager(new BidDataMenuCommands_StructuralOpenings(formStructuralOpenings));
            bidData.InitializeContentControllers(false, false, false, GlobalParametersOpenings.File_sp_StructuralOpenings, GlobalParametersOpenings.File_grouping_StructuralOpenings);

            bidData.BidDataHolder.AllElements = modelData.InsertedPairs.ConvertElementPairsToElementInfoCSList(_docHolder.DocH.CurrentProjectDocument);
            bidData.BidDataHolder.BuildTable(false, false);
            bidData.UpdateTree();
            formStructuralOpenings.InitializeColorLegendControl();
            return true;
        }

        public Result ShowInsertModifyStructuralOpeningsForm()
        {
            Result result = Result.Cancelled;
            try
            {
                if (FormDialogType == FormDialogType.Dialog)
                {
                    formStructuralOpenings.ShowDialog();
                    // The work was done in the command's transaction: keep it.
                    result = Result.Succeeded;
                }
                else
                {
                    formStructuralOpenings.bidData.ButtonCancel.Text = Ac.Mui.Localization.GetString("buttonClose");
                    ShowModeless(formStructuralOpenings);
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
