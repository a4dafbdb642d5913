/*
 * Builds and shows a Revit form for inserting and modifying duct-accessory pairs. InitFormData
 * reads the damper mapping stored in the current project, extracts the existing dampers through an
 * analyzer, and then wires the form's tree view, commands and table. It also preselects pairs
 * whose damper matches the current duct-accessory selection. ShowInsertModifyOpeningsForm then
 * shows the form as a dialog or, in modeless mode, hooks Revit's Idling event, which shows the
 * form and runs queued actions one per idle pass. The static task queue is shared by every
 * instance, and InitFormData must succeed before showing, otherwise the show call fails inside its
 * try and returns Cancelled.
 */
using EvmeVik.Global;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
using EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers;
using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using EvmeVik.Utilities;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;

namespace EvmeVik.Revit.CutOpeningPro.Forms.DamperUI
{
    public class InsertModifyDampersShowManger
    {
        /// <summary>
        /// Created by the second InitFormData overload and set to null by the idle handler once the
        /// form is disposed.
        /// </summary>
        public FormInsertModifyDampers formInserModify;
        private UIApplication _revitApp;
        /// <summary>
        /// Set true only in the modeless branch of ShowInsertModifyOpeningsForm; the idle handler
        /// shows the form only while it is true.
        /// </summary>
        protected bool CanShowForm;        
        protected CoBimCoreManager _docHolder;


        public BidDataCommandsController PredefinedCommandsController;

      
        /// <summary>
        /// Static, so queued actions are shared across all instances and run by whichever
        /// instance's idle handler fires.
        /// </summary>
        public static Queue<System.Action> Tasks
        {

            get { return _tasks; }
            set { _tasks = value; }
        }

        /// <summary>
        /// Locks on the queue instance so an enqueue cannot interleave with ProceedTasks' dequeue,
        /// which takes the same lock.
        /// </summary>
        public static void EnqueueTask(System.Action task)
        {

            lock (_tasks)
            {
                _tasks.Enqueue(task);
            }

        }

        /// <summary>
        /// Passed unchanged to the analyzer, the form's data control and the dynamic section box so
        /// they all use the same value.
        /// </summary>
        public static string ModelessDomainName = "F653520D-E90E-4779-BBC4-61E45A2AFCD0";
       

        private static Queue<Action> _tasks = new Queue<Action>();




        /// <summary>
        /// Never assigned here; AssignMainDataForBidDataControl hands whatever value it holds to
        /// the table holder, null included.
        /// </summary>
        public HashSet<int> PredefinedCategories { get; set; }


        public FormDialogType FormDialogType = FormDialogType.Modeless;

        public InsertModifyDampersShowManger(UIApplication uiApp)
        {
            _docHolder = new CoBimCoreManager(uiApp, false);
            FormDialogType = FormDialogType.Modeless;
        }


        /// <summary>
        /// Returns false after a message box when the project has no stored mapping or the mapping
        /// has no elements; otherwise it prepares the analyzer and delegates to the full overload.
        /// </summary>
        public bool InitFormData(string libraryLocation)
        {
            var mappingConfig = MappingPersistance.ReadDampertMappingInfoForDocument(_docHolder.DocH.CurrentProjectDocument);
            if (mappingConfig != null && mappingConfig.MappingElementsInfo.IsNullOrEmptyIList() == false)
            {
                var DocManager = _docHolder;

                var modelDataAnalyzerOld = new ModelDataAnalyzerOld(DocManager);
                // The cutting categories must be set to the damper categories before extraction,
                // because the extraction reads them from the shared document holder.
                modelDataAnalyzerOld.DocManager.DocH.CuttingCategories = GlobalParametersOpenings.PredefinedCategoriesCuttingForDampers;
                modelDataAnalyzerOld.ModelessDomainName = ModelessDomainName;
                modelDataAnalyzerOld.ExtractExistingDampersFromDocument();

                return InitFormData(libraryLocation, modelDataAnalyzerOld, mappingConfig);
            }

            MessageBox.Show(Ac.Mui.Localization.GetString("messageMappingElementsNotFound"), Ac.Mui.Localization.GetString("commandInsertDuctAccesories"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }



        /// <summary>
        /// Rechecks the mapping because callers can pass the analyzer and mapping directly; an
        /// empty initialHtmlFile is passed on to the HTML browse control as is.
        /// </summary>
        public bool InitFormData(string libraryLocation, ModelDataAnalyzerOld modelDataAnalyzerOld, MappingInfo mappingConfig, string initialHtmlFile = "")
        {
            if (mappingConfig != null && mappingConfig.MappingElementsInfo.IsNullOrEmptyIList() == false)
            {
                this.formInserModify = new FormInsertModifyDampers();
                // The command controller is bound to this form and is only activated later by
                // InitializeCommandsManager.
                this.PredefinedCommandsController = new BidDataMenuCommands_InserModifyDampers(this.formInserModify);

                formInserModify.bidData.ModelessDomainName = ModelessDomainName;
                formInserModify.bidData.COData = modelDataAnalyzerOld;
                formInserModify.bidData.MappingConfig = mappingConfig;

                //prepare old pairs for form
                if (formInserModify.bidData.COData.InsertedPairs.IsNullOrEmpty() == false)
                {
                    // Elements must be collected for the pairs first, since DefineDamperChange
                    // then compares each pair against the mapping using the document manager.
                    formInserModify.bidData.COData.CollectElementsForDamperElementPairs(formInserModify.bidData.COData.InsertedPairs);
                    formInserModify.bidData.COData.InsertedPairs.ForEach(x =>
                    {
                        x.DefineDamperChange(formInserModify.bidData.COData.DocManager, mappingConfig);
                    });
                }





                // The context menu and its handlers are attached before the tree controller is
                // chosen from the saved settings.
                formInserModify.bidData.TreeViewMenu = new Controllers.TreeViewContexMenu(formInserModify.bidData);
                formInserModify.bidData.TreeViewMenu.AddReverseTreeMenuItemForTreeView();
                formInserModify.bidData.TreeViewMenu.AssignHandlersForDampersTreeView();
                AssignInitialTreeViewControllerBySettings();

                formInserModify.Name = GlobalParametersOpenings.FormName_InsertModifyOpenings;
                formInserModify.bidData.ButtonSelectCategories.Visible = false;
                formInserModify.Text = Ac.Mui.Localization.GetString("commandInsertUpdateDuctAccesories");

                // The library location, document and table settings must be in place before the
                // content controllers and table are initialized below.
                AssignMainDataForBidDataControl(libraryLocation);
                formInserModify.InitializeHTMLFileBrowseControl(initialHtmlFile);

                this.formInserModify.bidData.BidDataHolder.AddAdditionalDataForTable = TableBuilderExtensions.AddStructuralOpeningsData;


                formInserModify.bidData.InitializeCommandsManager(PredefinedCommandsController);
                formInserModify.bidData.InitializeContentControllers(false, false, false, GlobalParametersOpenings.File_sp_ParameterInsertModifyDampers, GlobalParametersOpenings.File_grouping_InsertModifyDampers);


                if (!formInserModify.bidData.COData.InsertedPairs.IsNullOrEmptyIList())
                {
                    // AllElements is replaced by the inserted pairs here; pairs that were only
                    // read are appended further down.
                    formInserModify.bidData.BidDataHolder.AllElements = ElementPairUtils.ConvertElementPairsToElementInfoCSList(formInserModify.bidData.COData.InsertedPairs, _docHolder.DocH.CurrentProjectDocument);

                    //select pair for updated elements
                    List<Element> selectedDampers = SelectionUtils.GetElementsFromSelection(_docHolder.DocH.ActiveUiDocument, new List<int>
                    {(int)BuiltInCategory.OST_DuctAccessory});
                    if(selectedDampers.IsNullOrEmpty() == false)
                    {
                        // Matches by comparing each pair's GUID with a selected element's
                        // UniqueId, ignoring case, so a pair with GUID "AB12" matches a damper
                        // whose UniqueId is "ab12".
                        var filteredexistingPairs = formInserModify.bidData.BidDataHolder.AllElements.
                            Where(x => x.AdditionalData!=null && (x.AdditionalData is ElementPair) 
                            && selectedDampers.Any(selected =>
                            {
                                return (x.AdditionalData as ElementPair).GUID.ToLower() == selected.UniqueId.ToLower();
                            })).Select(x=>x);
                        // The Revit selection is cleared only when at least one pair matched, so
                        // an unrelated selection is left untouched.
                        if(filteredexistingPairs!=null  && filteredexistingPairs.Count() >0)
                        {
                            formInserModify.bidData.BidDataHolder.SelectedElements = filteredexistingPairs.ToList();
                            SelectionUtils.ClearSelection(_docHolder.DocH.ActiveUiDocument);
                        }
                    }
                }

                if (!formInserModify.bidData.COData.ReadPairs.IsNullOrEmptyIList())
                {
                    formInserModify.bidData.BidDataHolder.AllElements.AddRange(ElementPairUtils.
                        ConvertElementPairsToElementInfoCSList(
                        formInserModify.bidData.COData.ReadPairs, _docHolder.DocH.CurrentProjectDocument)
                        );
                }

                // The table and tree are rebuilt only when at least one pair exists; with no pairs
                // both keep their initial state.
                if (!formInserModify.bidData.COData.InsertedPairs.IsNullOrEmptyIList()
                    || !formInserModify.bidData.COData.ReadPairs.IsNullOrEmptyIList())
                {
                    formInserModify.bidData.BidDataHolder.BuildTable(false);
                    formInserModify.bidData.UpdateTree();
                }

                formInserModify.bidData.InitializeDynamicSectionBox(ModelessDomainName, true);
                formInserModify.bidData.CreateShowOpeningHostCheckBox();

                return true;
            }
            else
            {
                MessageBox.Show(Ac.Mui.Localization.GetString("messageMappingElementsNotFound"), Ac.Mui.Localization.GetString("commandInsertDuctAccesories"),
                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Restores the last grouping: reversed settings group dampers by host element, otherwise
        /// by cutting element; both controllers are limited to the damper category.
        /// </summary>
        private void AssignInitialTreeViewControllerBySettings()
        {
            if(InsertDampersLastTreeViewController.GetLastSettings().Reversed)
            {
                var treeController = new Controllers.TreeViewControllerOpeningsByHostElement(formInserModify.bidData);
                treeController.WorkingWith = Enums.WorkWithCategoryType.Dampers;
                formInserModify.bidData.ITreeViewController = treeController;
            }
            else
            {
                var treeController = new TreeViewControllerOpeningsByCuttingElement(formInserModify.bidData);
                treeController.WorkingWith = Enums.WorkWithCategoryType.Dampers;

                formInserModify.bidData.ITreeViewController = treeController;
            }
        }

        protected void AssignMainDataForBidDataControl(string libraryLocation)
        {
            formInserModify.bidData.LibraryLocation = libraryLocation;
            formInserModify.bidData.AllowMultiCategory = true;
            formInserModify.bidData.DocumentHolder = _docHolder.DocH;
            // Keeps the pair GUID column and the pseudo-UID column hidden from the grid while
            // their data stays in the table.
            formInserModify.bidData.BidDataHolder.HiddenColumns = new List<string>()
            {
                GlobalParametersOpenings.ColumnName_PairGuid, "COPseudoUID"
            };

            formInserModify.bidData.BidDataHolder.DocumentHolder = formInserModify.bidData.DocumentHolder;
            formInserModify.bidData.BidDataHolder.PredefinedCategories = this.PredefinedCategories;
            // Deletions requested from the table pass through FilterOutElementsForDelete, so only
            // duct accessories reach the delete step.
            formInserModify.bidData.BidDataHolder.FilterElementsForDelete = FilterOutElementsForDelete;

            formInserModify.bidData.BidDataHolder.FormDefaultGrouping = GlobalParametersOpenings.DefaultInitialGrouping();
            formInserModify.bidData.BidDataHolder.FormDefaultParameters = GlobalParametersOpenings.DefaultInitialDampersParameters();


        }

        /// <summary>
        /// Returns Succeeded only when the dialog closes with OK or the modeless form is scheduled;
        /// otherwise, and on any exception, it returns Cancelled.
        /// </summary>
        public Result ShowInsertModifyOpeningsForm()
        {
            Result result = Result.Cancelled;
            try
            {
                formInserModify.FormDialogType = this.FormDialogType;

                // The form's proceed handler runs when the data control raises OKClick.
                this.formInserModify.bidData.OKClick += formInserModify.buttonAgreeAndProceed_Click;
                

                if (this.FormDialogType == FormDialogType.Dialog)
                {
                    if (formInserModify.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        result = Result.Succeeded;
                    }
                }
                else if (this.FormDialogType == FormDialogType.Modeless)
                {
                    // When a form named "FormReader" is already open it is brought to front and
                    // nothing is scheduled, so the result stays Cancelled.
                    if (!EvmeVik.Utilities.FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron("FormReader"))
                    {
                        result = Result.Succeeded;
                        formInserModify.bidData.ButtonCancel.Text = Ac.Mui.Localization.GetString("buttonClose");

                        // The form is not shown here; the idle handler shows it on Revit's next
                        // idle pass, where API calls are permitted.
                        _docHolder.DocH.UiApp.Idling += revitApp_Idling;
                        this.CanShowForm = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            return result;
        }

        /// <summary>
        /// After the form is disposed it runs one last queued task, drops the form and unsubscribes
        /// itself. While the form lives, a hidden form is shown again on each pass because
        /// CanShowForm stays true, and one task is run per pass.
        /// </summary>
        protected void revitApp_Idling(object sender, IdlingEventArgs e)
        {
            if (formInserModify.IsDisposed)
            {
                UIApplication revitApp = (UIApplication)sender;
                ProceedTasks();
                formInserModify = null;
                revitApp.Idling -= revitApp_Idling;
            }
            else
            {
                if (formInserModify != null)
                {
                   
                    if (!formInserModify.Visible && CanShowForm)
                    {
                        formInserModify.Show(new FormWrapper());
                    }
                    this.ProceedTasks();
                }
            }
        }
        /// <summary>
        /// Runs at most one action per call while holding the queue lock, so an EnqueueTask from
        /// another thread waits until it finishes. An exception from the action is swallowed; the
        /// action was already dequeued and is not retried.
        /// </summary>
        void ProceedTasks()
        {
            try
            {
                lock (_tasks)
                {
                    if (_tasks.Count > 0)
                    {
                        _tasks.Dequeue()();
                    }

                }
            }
            catch (Exception e)
            {
                


            }
        }

        /// <summary>
        /// Returns a new set holding only the duct accessories from the input, skipping null
        /// elements and elements without a category. For example, three elements of which one is a
        /// duct accessory yield a one-element set, and null input yields an empty set.
        /// </summary>
        public ElementSet FilterOutElementsForDelete(ElementSet elementsForDelete)
        {
            ElementSet currentElements = new ElementSet();
            try
            {
               

                if (elementsForDelete != null)
                {
                    foreach (Element item in elementsForDelete)
                    {
                        if (item != null)
                        {
                            if (item.Category != null && item.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctAccessory)
                            {
                                currentElements.Insert(item);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
            return currentElements;
        }






    }
}
