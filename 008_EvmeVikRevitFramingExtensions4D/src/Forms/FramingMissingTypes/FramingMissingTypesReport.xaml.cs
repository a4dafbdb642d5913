using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using EvmeVik.Common.UI;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    /// <summary>
    /// Lists the types a framing (or opening) configuration names that the project lacks, grouped
    /// by the property named by the grouping header (where on the configuration form each is used).
    /// The buttons to load families and build types are wired by the caller; Refresh re-runs the
    /// caller's check.
    /// </summary>
    public partial class FramingMissingTypesReport : Window
    {
        private readonly string _groupingHeader;

        public Action Refresh;

        public FramingMissingTypesReport(List<AssemblyErrorLogItemFraming> logItems, string configurationName, string groupingHeader,
            bool isDetails, object openingConfigurationData, object studBlock)
        {
            _groupingHeader = groupingHeader;
            InitializeComponent();
            InitData(configurationName, logItems);
        }

        public void InitData(string configurationName, List<AssemblyErrorLogItemFraming> logItems)
        {
            textConfigurationName.Text = configurationName;
            var vm = new FramingMissingTypesLogerVm(logItems);
            DataContext = vm;
            var view = new ListCollectionView(vm.LogItems);
            if (!string.IsNullOrWhiteSpace(_groupingHeader))
                view.GroupDescriptions.Add(new PropertyGroupDescription(_groupingHeader));
            dataGridItems.ItemsSource = view;
        }

        public void BindWindowSettingsToFile(string fileName)
        {
            ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(this, fileName);
        }

        private void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            Refresh?.Invoke();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
