/*
 * Builds and shows the configuration windows for workshop drawings and their dimensioning.
 * FramingWorkshopConfigShower keeps a Revit document. One of its methods prepares the workshop
 * drawing main window, and the other opens the dimensioning dialog.
 * TMainWindow2FrameDimensionConfigShower creates a FrameDimensionConfigManager for the active
 * document on first show and binds the current config's view model into a modal tree window. It
 * also calls CopyFramingFrontToOthers on the config whenever the tab selection changes.
 * FrameDimensionConfigTreeWindowVm shows one MegaDimensioningConfig as a single tree node with
 * four tabs and refreshes the tab images when the config raises PropertyChanged.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.Mui;
using EvmeVik.Common.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.Revit.FramingExtensions4D.Forms.VM;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.Repository.Configuration;
using EvmeVik.Repository;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.ElementUtils;
using EvmeVik.ElementExtentions;
using EvmeVik.Common.DataConvertion;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Electrical;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using Localization = Ac.Mui.Localization;


namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig
{
    public class FramingWorkshopConfigShower
    {
        Document _doc = null;
        public FramingWorkshopConfigShower(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Only configures the window; the caller decides when to show it. In edit mode, renaming,
        /// duplicating, deleting and the configuration combo box are disabled, so the user stays on
        /// the configuration named by currentConfigurationName.
        /// </summary>
        public EvmeVik.Revit.FramingExtensions4D.Forms.MainWindow InitWorkshopDrawingForm(string currentConfigurationName, bool isEditConfiguration)
        {
            var form = new EvmeVik.Revit.FramingExtensions4D.Forms.MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
            form.HelpURl = ConfigAppDomain.GetHelpUrl("");

            var visibility = AssemblyViewConfigVisibility.GetSmartAssembliesSettings();
            // The window's dimensioning action is routed to a fresh
            // FramingAssemblyDimensionConfigurationsShower rather than to this instance.
            visibility.ShowDimensionigWindow = new FramingAssemblyDimensionConfigurationsShower().ShowDimensioningConfigWindow;

            // Init runs first, so the captions, sizes and visibilities assigned below take
            // precedence over any values Init gave them.
            form.Init(visibility, _doc, currentConfigurationName);
            


            form.Title = Localization.GetString("cWorkshopDrawingConfig");
            form.labelConfiguration.Content = Localization.GetString("cWorkshopDrawingConfig");

            form.SaveAsMenuItem.Header = Localization.GetString("buttonDuplicate");
            form.RenameMenuItem.Header = Localization.GetString("buttonRename");
            form.btSaveA.Visibility = Visibility.Visible;



            form.buttonCancel.Content = Localization.GetString("buttonCancel", "Cancel");
            form.buttonCancel.Visibility = Visibility.Collapsed;

            form.Width = 1640;
            form.Height = 611;

            // The OK button shows a bold "save and close" caption built from inlines instead of
            // plain string content.
            TextBlock tbOk = new TextBlock();
            tbOk.Inlines.Add(new Bold(new Run(Localization.GetString("globalCaptionSaveAndClose"))));

            form.buttonOk.Content = tbOk;

            form.configGrid.Visibility = Visibility.Collapsed;
            form.configBorder.Visibility = Visibility.Collapsed;

            if (isEditConfiguration)
            {
                form.RenameMenuItem.IsEnabled = false;
                form.SaveAsMenuItem.IsEnabled = false;
                form.DeleteMenuItem.IsEnabled = false;
                form.cbConfigsA.IsEnabled = false;
            }

            form.RDOC = new WPF_DOC_HACk(_doc);

            // Called last, after the fixed 1640 by 611 size, so anything it applies from the
            // settings file comes after that size.
            ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(form, "WorkShopWindowSettings.xml");


            return form;
        }

        /// <summary>
        /// A null activateConfiguration passes an empty name, and any other object is passed by its
        /// ToString() text. Returns the dialog result, or null when the shower reports its window
        /// was already opened.
        /// </summary>
        public bool? ShowDimensioningConfigWindow(bool modeless , object activateConfiguration )
        {
            var activeConfigToPass = "";
            if(activateConfiguration != null)
            {
                activeConfigToPass = activateConfiguration.ToString();
            }

            return new TMainWindow2FrameDimensionConfigShower().ShowForm(Localization.GetString("globalCaptionDimensioningConfiguration"), new UIApplication(_doc.Application), ConfigAppDomain.GetHelpUrl(""), activeConfigToPass);
        }

    }


    /// <summary>
    /// Form, ConfigManager and WasAlreadyOpened come from the base shower and are used here without
    /// being declared.
    /// </summary>
    public class TMainWindow2FrameDimensionConfigShower : TMainWindow2Shower<FrameDimensionConfigTreeWindowVm>
    {
        public TMainWindow2FrameDimensionConfigShower() : base("67ACA1E3-0BEF-43C7-824B-AC4637F8D16E")
        {
        }



        /// <summary>
        /// Declared with new, not override, so a call through a TMainWindow2Shower reference runs
        /// the base ShowForm instead of this one. It shows nothing and returns null once
        /// WasAlreadyOpened is true.
        /// </summary>
        public new bool? ShowForm(string title, UIApplication uiApp , string helpURl , string activateConfiguration)
        {
            if (!WasAlreadyOpened)
            {
                TreeConfigWindowHelper.SetTemplateDictionaries(Form);
                // ConfigManager must exist before BindCurrentConfig below reads its current view
                // model, and it is built for the active UI document's Document.
                ConfigManager =  new FrameDimensionConfigManager (Form, uiApp.ActiveUIDocument.Document, activateConfiguration);
                
                Form.DocHolder = new DocumentContainer(uiApp);

                Form.BindCurrentConfig(this.ConfigManager.GetCurentConfigVM());

                Form.Width = 1151;
                Form.Height = 700;
                Form.HelpUrl = helpURl;
                Form.Title = title;

                // A zero width for the first column and a disabled splitter hide that column and
                // keep the user from dragging it back open.
                Form.grid.ColumnDefinitions[0].Width = new GridLength(0);
                Form.GridSplitter.IsEnabled = false;

                ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(Form, "SheathingConfigutationWindowSettings.xml");

                // The handler is attached before ShowDialog, which blocks until the window closes.
                Form.tc.SelectionChanged += TcOnSelectionChanged;
                return Form.ShowDialog();
            }

            return null;
        }

        /// <summary>
        /// If Nodes is not a FrameDimensionConfigTreeWindowVm, the as-cast gives null and the
        /// resulting exception is swallowed along with any thrown by the copy.
        /// </summary>
        private void TcOnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            try
            {
                (this.Form.Nodes as FrameDimensionConfigTreeWindowVm).SAS.CopyFramingFrontToOthers();
            }
            catch { }
        }
    }

    public class FrameDimensionConfigTreeWindowVm : TreeWindowVM
    {

        #region DynamicSettings
        private WPF_DOC_HACk _rdoc;
        public WPF_DOC_HACk RDOC
        {
            get
            {
                return _rdoc;
            }
            set
            {
                _rdoc = value;
            }
        }

        /// <summary>
        /// The constructor replaces this initial instance. Setting SAS later changes only the
        /// field, so the PropertyChanged subscriptions stay on the config passed to the
        /// constructor.
        /// </summary>
        MegaDimensioningConfig _sas = new MegaDimensioningConfig();
        public MegaDimensioningConfig SAS
        {
            get
            {
                return _sas;
            }
            set
            {
                _sas = value;
            }
        }

        #endregion

        /// <summary>
        /// sas, its SheetingFrontConfig and that config's ViewGraphicsConfig must all be non-null,
        /// or the constructor throws before any tab is built.
        /// </summary>
        public FrameDimensionConfigTreeWindowVm(MegaDimensioningConfig sas)
        {
            _sas = sas;


            _sas.PropertyChanged += SettingsChangeed;
            _sas.SheetingFrontConfig.ViewGraphicsConfig.PropertyChanged += ViewGraphicsConfigPropertyCahnged;

            InitTabs();


        }

        /// <summary>
        /// Runs on any ViewGraphicsConfig property change, not only DimensionFrameAndSheeting. When
        /// that flag is true the image without "WithoutBorder" in its name is used; otherwise the
        /// "WithoutBorder" image is used.
        /// </summary>
        private void ViewGraphicsConfigPropertyCahnged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            try
            {
                if (_sas.SheetingFrontConfig.ViewGraphicsConfig.DimensionFrameAndSheeting)
                {
                    _sas.SheetingFrontConfig.IMAGE = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\WorkShop\\SheetingDimensions.png";
                }
                else
                {
                    _sas.SheetingFrontConfig.IMAGE = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\WorkShop\\SheetingDimensionsWithoutBorder.png";
                }
            }
            catch { }
        }

        private string TreeImagesBasePath
        {
            get
            {
                return @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tree\";
            }
        }

        /// <summary>
        /// Each tab is bound to one sub-config of _sas and all carry the tag FRAME_DIMENSION. The
        /// frame tab is a CncNailingTab whose caption comes from FramingLocalizationUtils, while
        /// the other three are ElementIdNameConfigTab. The single node's Data is the whole config.
        /// </summary>
        private void InitTabs()
        {
             
            var frameFrontBack = new CncNailingTab
            {
                TAG = "FRAME_DIMENSION",
                DisplayName = EvmeVik.Revit.FramingExtensions4D.Classes.Utils.FramingLocalizationUtils.GetString("globalCaptionFrameFrontBack"),
                Data = this._sas.FramingFrontConfig,
                
            };
            


            var sheetFrontBack = new ElementIdNameConfigTab
            {
                TAG = "FRAME_DIMENSION",
                DisplayName = Localization.GetString("globalCaptionSheetingFrontBack") ,
                Data = this._sas.SheetingFrontConfig,
            };
             
            var sheetTopBottom = new ElementIdNameConfigTab
            {
                TAG = "FRAME_DIMENSION",
                DisplayName = Localization.GetString("globalCaptionFrameAndSheetingTop") ,
                Data = this._sas.SheetingTopConfig,
            };

            var nailingFrontBack = new ElementIdNameConfigTab
            {
                TAG = "FRAME_DIMENSION",
                DisplayName = Localization.GetString("globalCaptionNailerFrontBack"),
                Data = this._sas.NailerConfig,
            };



            var nodeTitle = Localization.GetString("globalCaptionSheathingCncNailing");
            var nodeTabs = new ObservableCollectionEx<ITreeViewTabProvider>
            {
                frameFrontBack,
                sheetFrontBack,
                sheetTopBottom,
                nailingFrontBack
                
            };
            var CncNode = new TreeViewNodeProvider(nodeTitle, nodeTabs , "SheathingCncNailing");
            CncNode.ImageResourceName = TreeImagesBasePath + "SheathingLayoutTree.png";
            CncNode.Data = _sas;

            this.TreeNodes.Add(CncNode);

            // Called once with null arguments so the tab images match the initial config before
            // any change event arrives; the handler ignores both arguments.
            SettingsChangeed(null, null);
        }

        /// <summary>
        /// Uses reflection to call a RefreshTabImages method taking the config on each tab of every
        /// node. A tab without that method makes GetMethod return null, and the resulting
        /// exception, like any exception from the call, is caught per tab so the remaining tabs
        /// still refresh.
        /// </summary>
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                foreach (var treeNode in this.TreeNodes)
                {
                    foreach (var tab in treeNode.TabsProvider)
                    {
                        try
                        {
                            // refresh the images
                            tab.GetType().GetMethod("RefreshTabImages").Invoke(tab, new object[] { SAS });
                        }
                        catch { }
                    }
                }
            }
            catch { }


        }



    }
}
