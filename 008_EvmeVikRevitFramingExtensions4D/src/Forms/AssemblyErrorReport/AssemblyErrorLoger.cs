/*
 * Collects assembly create/update warnings in a static log and shows them in a grouped WPF report
 * window that can export to PDF and select the related assembly in Revit. Callers reset the log
 * with Init, set the current assembly and main element with InitCurrent, then call a Log overload
 * for each problem; every entry is stamped with whatever Assembly and MainElement are set at that
 * moment. Before display, PrepareForReport removes duplicate entries (same assembly name, message
 * and view name) and sorts them by view name. The report window groups the items by a property
 * name and can regroup by any clicked column header.
 */
using Ac.Mui;
using EvmeVik.Common.UI;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.Extentions.GravityPoint;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Resources.ML;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    using Localization = Ac.Mui.Localization;
    using SmartAssemblies = EvmeVik.Revit.FramingExtensions4D.Resources.ML.SmartAssemblies;

    public static class AssemblyErrorLoger
    {
        #region fields 
        /// <summary>
        /// Shared by every Log overload and by the Show methods; PrepareForReport and
        /// ShowReportFraming replace it with a new list rather than changing it in place.
        /// </summary>
        public static List<AssemblyErrorLogItem> LogItems = new List<AssemblyErrorLogItem>();
        /// <summary>
        /// Holds the last name passed to InitCurrentSDCName, or "-Various-" after Init.
        /// </summary>
        public static string SDCName = "-Various-";
        /// <summary>
        /// Gets every name passed to InitCurrentSDCName, duplicates included, until Init clears it.
        /// </summary>
        public static List<string> SDCNames = new List<string>();
        /// <summary>
        /// Together with Assembly, this is attached to each entry logged after InitCurrent sets it;
        /// Init does not clear either field.
        /// </summary>
        public static Element MainElement = null;
        public static AssemblyInstance Assembly = null;
        #endregion
        #region methods 
        /// <summary>
        /// Resets only the log list and the name fields, so entries from a previous run are dropped
        /// while the current assembly and element stay as they were.
        /// </summary>
        public static void Init()
        {
            LogItems = new List<AssemblyErrorLogItem>();
            SDCName = "-Various-"; 
            SDCNames = new List<string>();
        }
        public static void InitCurrent(AssemblyInstance assembly, Element mainElement)
        {
            Assembly = assembly;
            MainElement = mainElement;
        }
        /// <summary>
        /// Overwrites the single current name but appends to the list, so two calls with "A" give
        /// SDCName "A" and SDCNames ["A", "A"].
        /// </summary>
        public static void InitCurrentSDCName(string sdcName)
        {
            SDCName = sdcName; 
            SDCNames.Add(sdcName);
        }
        /// <summary>
        /// Opens nothing when the log is empty or when every entry is an AssemblyCreated item, so a
        /// run that only created assemblies raises no window. The info group box is collapsed in
        /// this modal version only.
        /// </summary>
        public static void ShowReportIfHasAnyItems()
        {
            if (LogItems.Count > 0)
            {
                if (!LogItems.All(x => x.TypeOfLogItem == ReportItemType.AssemblyCreated))
                {
                    PrepareForReport();
                    AssemblyReport report = new AssemblyReport() 
                    {
                        Title = Localization.GetString("captionAssemblyCreateUpdateReport", "Assembly Create/Update Report"),
                        groupboxInfo = { Visibility = System.Windows.Visibility.Collapsed }
                    };
                    ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(report, "ReportWindowSettings.xml");
                    RevitOwnerWindowHandler.SetOwner(report);
                    report.ShowDialog();
                }
            }
        }
        public static void ShowReport()
        {
            PrepareForReport();
            AssemblyReport report = new AssemblyReport()
            {
                Title = Localization.GetString("captionAssemblyCreateUpdateReport", "Assembly Create/Update Report")
            };
            ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(report, "ReportWindowSettings.xml");
            RevitOwnerWindowHandler.SetOwner(report);
            report.ShowDialog();
        }
        /// <summary>
        /// Unlike the other Show methods, this one re-sorts the log by message after the view-name
        /// sort and opens the window without blocking.
        /// </summary>
        public static void ShowReportFraming()
        {
            PrepareForReport();
            AssemblyReport report = new AssemblyReport()
            {
                Title = Localization.GetString("captionAssemblyCreateUpdateReport", "Assembly Create/Update Report")
            };
            ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(report, "ReportWindowSettings.xml");
            LogItems = LogItems.OrderBy(x => x.Message).ToList();
            RevitOwnerWindowHandler.SetOwner(report);
            report.Show();
        }
        /// <summary>
        /// Distinct keeps the first item of each duplicate set; because the comparer hashes every
        /// item to 0, each item is checked against the kept ones through Equals. If anything
        /// throws, the list keeps its earlier contents and order.
        /// </summary>
        private static void PrepareForReport()
        {
            try
            {
                LogItems = LogItems.Distinct(new AssemblyErrorLogItemComparer()).ToList();
                LogItems = LogItems.OrderBy(x => x.ViewName).ToList();
            }
            catch { }
        }
        /// <summary>
        /// Every Log overload swallows exceptions, so a failure while building the message or the
        /// item adds nothing to the log.
        /// </summary>
        public static void Log(ReportItemType typeOfLogItem)
        {
            try
            {
                string msg = GetMessage(typeOfLogItem, "");
                LogItems.Add(new AssemblyErrorLogItem(Assembly, MainElement, msg, typeOfLogItem));
            }
            catch { }
        }
        /// <summary>
        /// The view's name becomes the entry's ViewName; a null view leaves it empty, and the item
        /// then reports "All".
        /// </summary>
        public static void Log(ReportItemType typeOfLogItem, View v, string subMessage)
        {
            try
            {
                string msg = GetMessage(typeOfLogItem, subMessage);
                LogItems.Add(new AssemblyErrorLogItem(Assembly, MainElement, msg, v, typeOfLogItem));
            }
            catch { }
        }
        public static void Log(ReportItemType typeOfLogItem, string subMessage)
        {
            try
            {
                string msg = GetMessage(typeOfLogItem, subMessage);
                LogItems.Add(new AssemblyErrorLogItem(Assembly, MainElement, msg, typeOfLogItem));
            }
            catch { }
        }
        /// <summary>
        /// Joins the type's text and the sub-message with a newline only when both have text. For
        /// example, "X" with "Y" gives "X\nY", while "" with "Y" gives just "Y".
        /// </summary>
        private static string GetMessage(ReportItemType typeOfLogItem, string subMessage)
        {
            string msg = GetString(typeOfLogItem);
            if (!string.IsNullOrWhiteSpace(msg) && !string.IsNullOrWhiteSpace(subMessage)) msg += "\n";
            msg += subMessage;
            return msg;
        }
        /// <summary>
        /// Copies only the name from the config item, so the entry keeps no reference to a View.
        /// </summary>
        public static void Log(ReportItemType typeOfLogItem, IViewConfigItem v, string subMessage)
        {
            try
            {
                string msg = GetMessage(typeOfLogItem, subMessage);
                LogItems.Add(new AssemblyErrorLogItem(Assembly, MainElement, msg, v.ViewName, typeOfLogItem));
            }
            catch { }
        }
        /// <summary>
        /// Returns localized text for four types and fixed English text for
        /// CalculateAssemblyWeightFailed. Every other type, or a lookup that throws, gives an empty
        /// string, so the message is the sub-message alone.
        /// </summary>
        private static string GetString(ReportItemType typeOfLogItem)
        {
            try
            {
                switch (typeOfLogItem)
                {
                    case ReportItemType.NoAssemblyRotationTransformSet:
                        return (SmartAssembliesML.GetString(SmartAssemblies.warnNoAssemblyRotationTransformSet));
                    case ReportItemType.AssemblyViewCreationNotAllowed:
                        return (SmartAssembliesML.GetString(SmartAssemblies.warnAssemblyViewCreationNotAllowed));

                    case ReportItemType.CalculateAssemblyWeightFailed:
                        return ("Calculate assembly weight warnings.");

                    case ReportItemType.MainElementHasNoMaterial:
                        return (SmartAssembliesML.GetString(SmartAssemblies.warnMainElementHasNoMaterial));
                    case ReportItemType.MainElementMaterialDoesNotMatchAnyFaceMaterial:
                        return (SmartAssembliesML.GetString(SmartAssemblies.warnMainElementMaterialDoesNotMatchAnyFaceMaterial));
                }
            }
            catch { }
            return ("");
        }
        /// <summary>
        /// Builds a one-assembly table through GravityPointManager and appends the values in row 0,
        /// column 0 and row 0, column 3 to the weight-failure text. If the table has no rows, the
        /// exception is swallowed and no entry is added.
        /// </summary>
        public static void Log(ReportItemType reportItemType, Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointManager.GravityPointMissinCommponent, GravityPointManager.GravityPointErroLogItemTextData>>> materialsWarningsForWeight)
        {
            try
            {
                var dt = GravityPointManager.CreateDataTableAssmblies(new List<Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointManager.GravityPointMissinCommponent, GravityPointManager.GravityPointErroLogItemTextData>>>>() { materialsWarningsForWeight }, "Warning Message");
                string msg = SmartAssembliesML.GetString(SmartAssemblies.warnCalculateAssemblyWeightFailed) + dt.Rows[0][0].ToString() + " " + dt.Rows[0][3].ToString();
                LogItems.Add(new AssemblyErrorLogItem(Assembly, MainElement, msg, reportItemType));
            }
            catch { }
        }
        #endregion
    }

    /// <summary>
    /// A single report row; the report groups and sorts on its public AssemblyName, ViewName and
    /// Message properties.
    /// </summary>
    public class AssemblyErrorLogItem
    {
        private string _message = "";
        public ReportItemType TypeOfLogItem;
        Element _elem;
        View _v;
        string _viewName = "";
        string _assemblyName = "";
        AssemblyInstance _assembly;
        Element Elem
        {
            get { return _elem; }
            set { _elem = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        AssemblyInstance Assembly
        {
            get { return _assembly; }
            set { _assembly = value; }
        }
        View V
        {
            get { return _v; }
            set { _v = value; }
        }
        /// <summary>
        /// Blank names read back as "All". As a result, an item with no view and an item whose view
        /// is really named "All" count as duplicates in the comparer.
        /// </summary>
        public string ViewName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_viewName)) return _viewName;
                else
                    return "All";
            }
            set { _viewName = value; }
        }
        /// <summary>
        /// Prefers the live assembly's name and falls back to the stored copy if the assembly is
        /// null or reading its name throws.
        /// </summary>
        public string AssemblyName
        {
            get 
            {
                try
                {
                    if (Assembly != null)
                        return Assembly.Name;
                }
                catch { }
                return _assemblyName;
            }
            set { _assemblyName = value; }
        }
        public AssemblyErrorLogItem() { }
        public AssemblyErrorLogItem(
            AssemblyInstance assembly, 
            Element elem, 
            string message, 
            ReportItemType typeOfLogItem)
        {
            TypeOfLogItem = typeOfLogItem;
            Assembly = assembly;
            Elem = elem;
            if (Assembly != null) AssemblyName = Assembly.Name;
            Message = message;
        }
        public AssemblyErrorLogItem(
            AssemblyInstance assembly, 
            Element elem, 
            string message,
            View v,
            ReportItemType typeOfLogItem)
            : this(assembly, elem, message, typeOfLogItem)
        {
            V = v;
            if (V != null) ViewName = V.Name;
        }
        /// <summary>
        /// Writes the backing field directly; the getter still turns a blank value into "All".
        /// </summary>
        public AssemblyErrorLogItem(
            AssemblyInstance assembly, 
            Element elem, 
            string message,
            string viewName,
            ReportItemType typeOfLogItem)
            : this(assembly, elem, message, typeOfLogItem)
        {
            _viewName = viewName;
        }
        /// <summary>
        /// Returns the assembly, not the logged element, so Show Element in the report selects the
        /// whole assembly.
        /// </summary>
        public Element GetElementForShowElement()
        {
            try
            {
                if (Assembly != null) return Assembly;
            }
            catch { }
            return null;
        }
        public string GetProjectName()
        {
            try
            {
                if (Assembly != null) return Assembly.Document.Title;
            }
            catch { }
            return "";
        }
    }

    /// <summary>
    /// Two items match when assembly name, message and view name are equal; both compared names go
    /// through the getters' fallbacks. If Equals throws, for example on a null item, the pair
    /// counts as different.
    /// </summary>
    public class AssemblyErrorLogItemComparer : IEqualityComparer<AssemblyErrorLogItem>
    {
        public bool Equals(AssemblyErrorLogItem x, AssemblyErrorLogItem y)
        {
            try
            {
                if (x.AssemblyName == y.AssemblyName && x.Message == y.Message && x.ViewName == y.ViewName) return true;
            }
            catch { }
            return false;
        }
        public int GetHashCode(AssemblyErrorLogItem obj)
        {
            return 0;
        }
    }

    public partial class AssemblyReport : Window
    {
        AssemblyErrorLogerVM vm;
        string GroupingHeader = "AssemblyName";

        /// <summary>
        /// groupingHeader is a property name of AssemblyErrorLogItem; a blank value keeps grouping
        /// by AssemblyName.
        /// </summary>
        public AssemblyReport(string groupingHeader = "")
        {
            if (!string.IsNullOrWhiteSpace(groupingHeader)) GroupingHeader = groupingHeader;
            InitializeComponent();
            vm = new AssemblyErrorLogerVM();
            DataContext = vm;
            ListView.ItemsSource = vm.LogItems;
            System.Windows.Data.CollectionView cv = (System.Windows.Data.CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(ListView.ItemsSource);
            System.Windows.Data.PropertyGroupDescription groupDescription = new System.Windows.Data.PropertyGroupDescription(GroupingHeader);
            cv.GroupDescriptions.Add(groupDescription);
        }
        /// <summary>
        /// Regroups by the property bound to the clicked column. A click whose source is not a
        /// header, or whose column has no path binding, throws inside the try and changes nothing.
        /// Clearing the descriptions first keeps a single grouping level.
        /// </summary>
        private void results_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string head = ((e.OriginalSource as System.Windows.Controls.GridViewColumnHeader).Column.DisplayMemberBinding as System.Windows.Data.Binding).Path.Path;
                if (string.IsNullOrWhiteSpace(head)) return;
                else
                {
                    this.GroupingHeader = head;

                    ListView.ItemsSource = null;
                    ListView.ItemsSource = vm.LogItems;

                    System.Windows.Data.CollectionView cv = (System.Windows.Data.CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(ListView.ItemsSource);
                    System.Windows.Data.PropertyGroupDescription groupDescription = new System.Windows.Data.PropertyGroupDescription(GroupingHeader);
                    cv.GroupDescriptions.Clear();
                    cv.GroupDescriptions.Add(groupDescription);
                }
            }
            catch { }
        }
        /// <summary>
        /// Builds a one-page document: a title, the info group box header formatted with its own
        /// format string, a fixed caption, and a copy of the list.
        /// </summary>
        public System.Windows.Documents.FixedDocument ReturnFixedDoc()
        {
            System.Windows.Documents.FixedDocument doc = new System.Windows.Documents.FixedDocument();
            System.Windows.Documents.PageContent page = new System.Windows.Documents.PageContent();
            System.Windows.Documents.FixedPage fixedPage = new System.Windows.Documents.FixedPage();

            System.Windows.Controls.ListView listView = connvertReportAsImutable();

            System.Windows.Controls.Label header = new System.Windows.Controls.Label();
            header.Content = Title;
            header.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            header.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            header.FontWeight = System.Windows.FontWeights.Bold;
            header.FontSize = 20;
            header.Margin = new System.Windows.Thickness(0, 50, 0, 20);
            header.UpdateLayout();

            System.Windows.Controls.Label infoLabel = new System.Windows.Controls.Label();
            infoLabel.Content = string.Format(groupboxInfo.HeaderStringFormat, groupboxInfo.Header);
            infoLabel.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            infoLabel.FontWeight = System.Windows.FontWeights.Bold;
            infoLabel.FontSize = 14;
            infoLabel.Margin = new System.Windows.Thickness(2);
            infoLabel.UpdateLayout();

            System.Windows.Controls.Label warningsLabel = new System.Windows.Controls.Label();
            warningsLabel.Content = "Related Warnings: ";
            warningsLabel.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            warningsLabel.FontWeight = System.Windows.FontWeights.Bold;
            warningsLabel.FontSize = 14;
            warningsLabel.Margin = new System.Windows.Thickness(2);
            warningsLabel.UpdateLayout();

            //Pay attention!
            //We must to put this in the new StackPanel
            //Otherwise the page will be empty.
            System.Windows.Controls.StackPanel pnl = new System.Windows.Controls.StackPanel();
            pnl.Children.Add(header);
            pnl.Children.Add(infoLabel);
            pnl.Children.Add(warningsLabel);
            pnl.Children.Add(listView);
            fixedPage.Children.Add(pnl);

            ((System.Windows.Markup.IAddChild)page).AddChild(fixedPage);
            doc.Pages.Add(page);

            return doc;
        }
        /// <summary>
        /// A control that already has a parent cannot be added to another panel, so the list is
        /// written to XAML and read back as a detached copy. The copy's third column gets the
        /// on-screen column's actual width.
        /// </summary>
        private System.Windows.Controls.ListView connvertReportAsImutable()
        {
            string renderedReport = System.Windows.Markup.XamlWriter.Save(ListView);
            StringReader stringReader = new StringReader(renderedReport);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            System.Windows.Controls.ListView listView = (System.Windows.Controls.ListView)System.Windows.Markup.XamlReader.Load(xmlReader);
            listView.UpdateLayout();
            try
            {
                (listView.View as System.Windows.Controls.GridView).Columns[2].Width = (ListView.View as System.Windows.Controls.GridView).Columns[2].ActualWidth;
            }
            catch { }
            return listView;
        }
        /// <summary>
        /// Writes an XPS file under the tools folder, named after the chosen file, then converts it
        /// to PDF at the chosen path and deletes it. If the user cancels, nothing is written; if
        /// any step fails, the error is swallowed and the temporary XPS file may remain.
        /// </summary>
        public void ExportToPDF()
        {
            try
            {
                var dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = "SmartAssembliesReport";
                dlg.DefaultExt = ".pdf";
                dlg.Filter = "PDF Documents (.pdf)|*.pdf";
                if (dlg.ShowDialog() == true)
                {
                    var fileName = dlg.FileName;
                    var xpsFilePath = EvmeVik.Utilities.AppDomainUtils.ApplicationData.GetFileNameInToolsFolder(dlg.SafeFileName, true);
                    var fixedDoc = ReturnFixedDoc();
                    var xpsDoc = new System.Windows.Xps.Packaging.XpsDocument(xpsFilePath, System.IO.FileAccess.Write);
                    System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDoc).Write(fixedDoc);
                    xpsDoc.Close();
                    PdfSharp.Xps.XpsConverter.Convert(xpsFilePath, fileName, 0);
                    System.IO.File.Delete(xpsFilePath);
                }
            }
            catch { }
        }

        private void buttonExport_Click(object sender, RoutedEventArgs e)
        {
            ExportToPDF();
        }

        /// <summary>
        /// Selects the selected row's assembly in its own document and brings it into view; rows
        /// without an assembly do nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AssemblyErrorLogItem item = ListView.SelectedItem as AssemblyErrorLogItem;
                if (item != null)
                {
                    Autodesk.Revit.DB.Element el = item.GetElementForShowElement();
                    if (el != null)
                    {
                        var uidocument = new Autodesk.Revit.UI.UIDocument(el.Document);
                        SelectionUtils.SelectElementsInDocument(uidocument, new List<Element>() { el }, true);
                        uidocument.ShowElements(el.Id);
                    }
                }
            }
            catch { }
        }
    }
}
