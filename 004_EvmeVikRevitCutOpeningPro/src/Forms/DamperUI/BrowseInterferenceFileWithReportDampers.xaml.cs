using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ac.Gui.Controls;
using Autodesk.Revit.UI;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.Forms.DamperUI
{
    /// <summary>
    /// Picks the interference report (XML of duct/host pairs) for fire dampers and reports what
    /// it holds: the pairs read, those already with a damper, and those whose host type has no
    /// damper type mapped for the duct's shape. The mapping can be edited from here; OK keeps the
    /// file, the analyzed data and the mapping.
    /// </summary>
    public partial class BrowseInterferenceFileWithReportDampers : Window
    {
        private UIApplication _uiApp;
        private string _modelessDomainName;

        public BrowseInterferenceFileWithReportDampers()
        {
            InitializeComponent();
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, (s, e) => HttpLinkLauncher.OpenLink(HelpUrl)));
        }

        /// <summary>Edits the mapping (the dampers mapping form); the mapping is read again after it.</summary>
        public Func<UIApplication, Result> EditConfigFunction { get; set; }

        public string HelpUrl { get; set; }

        public string HtmlFilePath { get; private set; }

        public ModelDataAnalyzerOld ModelData { get; private set; }

        public MappingInfo MappingConfiguration { get; private set; }

        public void InitModelDataAnalyzer(UIApplication uiApp, MappingInfo mappingInfo, string modelessDomainName)
        {
            _uiApp = uiApp;
            MappingConfiguration = mappingInfo;
            _modelessDomainName = modelessDomainName;
        }

        private void Analyze()
        {
            ModelData = DampersInterferenceReport.Read(new CoBimCoreManager(_uiApp, false), HtmlFilePath, MappingConfiguration, _modelessDomainName);
            List<ElementPair> read = ModelData.ReadPairs;
            textBlockReport.Text = string.Format(Ac.Mui.Localization.GetString("messageDampersReport", "Pairs read: {0}\nDampers in the project: {1}\nWithout mapped damper type: {2}"),
                read.Count,
                CollectionUtils.IsNullOrEmptyIList(ModelData.InsertedPairs) ? 0 : ModelData.InsertedPairs.Count,
                read.Count(x => x.ExcludeReason == ExcludeReason.NoMappingInfo));
            buttonOk.IsEnabled = read.Count > 0;
        }

        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { Filter = "XML files (*.xml)|*.xml" })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    HtmlFilePath = dialog.FileName;
                    textBoxFilePath.Text = HtmlFilePath;
                    Analyze();
                }
            }
        }

        private void ButtonEditConfig_Click(object sender, RoutedEventArgs e)
        {
            if (EditConfigFunction != null && EditConfigFunction(_uiApp) == Result.Succeeded)
            {
                MappingConfiguration = MappingPersistance.ReadDampertMappingInfoForDocument(_uiApp.ActiveUIDocument.Document);
                if (!string.IsNullOrEmpty(HtmlFilePath))
                {
                    Analyze();
                }
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
