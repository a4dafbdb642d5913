/*
 * Collects missing framing type entries in a shared static list and shows them in report windows.
 * The Log overloads append entries to FramingMissingTypesErrorLoger.LogItems, and GetForm or
 * GetFormOpeningConfigurations then build a FramingMissingTypesReport over that list. Each of the
 * two kinds of report window is held in its own static field. The field is cleared when its window
 * closes, and the window is closed when its owner closes, so a stale or orphaned window is not
 * reused. AssemblyErrorLogItemFraming wraps one of three type-info shapes and exposes a single set
 * of UID and name properties over whichever is set. FramingMissingTypesReportFixTypes is a small
 * dialog bound to a repair view model, with a caller-supplied refresh callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvmeVik.Common.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes.FixTypes;
using EvmeVik.Revit.WPFStyles.Licensing;
using Ac.Mui;
using Localization = Ac.Mui.Localization;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    /// <summary>
    /// View model for the report that holds a sorted copy of the entries it is given.
    /// </summary>
    public class FramingMissingTypesLogerVm
    {
        public string ProjectName { get; set; } = "";
        /// <summary>
        /// The initializer points at the shared static list, but the constructor always replaces it
        /// with its argument.
        /// </summary>
        public List<AssemblyErrorLogItemFraming> LogItems = FramingMissingTypesErrorLoger.LogItems;

        public FramingMissingTypesLogerVm(List<AssemblyErrorLogItemFraming> logItems)
        {
            LogItems = logItems;

            // oreder items lists
            LogItems = LogItems.OrderBy(x => x.Message).ToList();
        }
    }

    /// <summary>
    /// Static log and window registry; LogItems lives for the whole process and is only ever
    /// appended to here.
    /// </summary>
    public static class FramingMissingTypesErrorLoger
    {
        public static List<AssemblyErrorLogItemFraming> LogItems = new List<AssemblyErrorLogItemFraming>();
        /// <summary>
        /// Report for framing configurations; null whenever no such window is open, because both
        /// close handlers reset it.
        /// </summary>
        private static FramingMissingTypesReport _singleton;
        /// <summary>
        /// Report for opening configurations, kept separate so both reports can be open at once.
        /// </summary>
        private static FramingMissingTypesReport _singletonOpeningConfigurations;

        /// <summary>
        /// Passes the current entries to an existing form and either brings it forward or opens it
        /// modally.
        /// </summary>
        public static void ShowReportFraming(System.Windows.Window owner, string configurationName, Action refresh, FramingMissingTypesReport form )
        {
            PrepareForReport();
            form.InitData(configurationName, LogItems);
            // we change refresh action every time we use show report window
            form.Refresh = refresh;
            if (form.IsVisible)
            {
                // An already visible form is only activated; calling ShowDialog on a visible
                // window throws in WPF.
                form.Activate();
            }
            else
            {
                form.BindWindowSettingsToFile("ReportWindowSettings.xml");
                // Replaces the static field with a newly sorted list after the form has already
                // been given the earlier reference, so later Log calls append to the sorted list.
                LogItems = LogItems.OrderBy(x => x.Message).ToList();
                if (owner != null)
                {
                    // Removing before adding keeps at most one OwnerClosed subscription per owner,
                    // even when the report is shown many times.
                    owner.Closed -= OwnerClosed;
                    owner.Closed += OwnerClosed;
                }
                // ShowDialog blocks here until the report closes.
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Always returns a newly built framing report, closing any previous one first so only one
        /// is open.
        /// </summary>
        public static FramingMissingTypesReport GetForm(string configurationName, System.Windows.Window owner, bool isDetails = false)
        {
            var header = Localization.GetString("captionFramingConfigurationMissingTypesReport", "Framing Configuration Missing Types Report");
            if (_singleton == null)
            {
                _singleton = new FramingMissingTypesReport(LogItems, configurationName, "LocationOnForm", isDetails, null, null)
                { Title = header };
            }
            else
            {

                // Close raises Closing and Closed, whose handlers set _singleton to null; the next
                // line then stores the new instance.
                _singleton.Close();
                _singleton = new FramingMissingTypesReport(LogItems, configurationName, "LocationOnForm", isDetails, null, null)
                { Title = header };
            }

            if (_singleton != null)
            {
                // On a new instance the removal does nothing; the add ties the static field's
                // lifetime to this window.
                _singleton.Closing -= form_Closing;
                _singleton.Closing += form_Closing;
                _singleton.Closed +=
                    WindowClosed;
                _singleton.Closed +=
                    WindowClosed;
                if (owner != null)
                {
                    // Closes this report together with the owner window so it does not outlive it.
                    owner.Closed -= OwnerClosed;
                    owner.Closed += OwnerClosed;
                }
            }
            return _singleton;
        }

        public static void CloseForm()
        {
            _singleton?.Close();
        }
        public static void CloseFormOpeningConfigurations()
        {
            _singletonOpeningConfigurations?.Close();
        }
        /// <summary>
        /// Same lifecycle as GetForm, but for opening configurations: details are off, and the
        /// owner's opening data and stud block are passed only when the owner is a MainWindow;
        /// otherwise both are null.
        /// </summary>
        public static FramingMissingTypesReport GetFormOpeningConfigurations(string configurationName, System.Windows.Window owner)
        {
            var header = Localization.GetString("captionFramingConfigurationMissingTypesReport",
                "Framing Configuration Missing Types Report");
            if (_singletonOpeningConfigurations == null)
            {
                _singletonOpeningConfigurations = new FramingMissingTypesReport(LogItems, configurationName,
                    "LocationOnForm",false, (owner as MainWindow)?.OpeningConfData, (owner as MainWindow)?.StudBlock);
                _singletonOpeningConfigurations.Title = header;
            }
            else
            {

                _singletonOpeningConfigurations.Close();
                _singletonOpeningConfigurations = new FramingMissingTypesReport(LogItems, configurationName,
                    "LocationOnForm",false, (owner as MainWindow)?.OpeningConfData, (owner as MainWindow)?.StudBlock);
                _singletonOpeningConfigurations.Title = header;
            }

            if (_singletonOpeningConfigurations != null)
            {
                // Relabels the shared report layout so the header names an opening configuration.
                _singletonOpeningConfigurations.labelFramingConfiguration.Text = "Opening Configuration - ";
                _singletonOpeningConfigurations.Closing -= form_ClosingOpenings;
                _singletonOpeningConfigurations.Closing += form_ClosingOpenings;
                _singletonOpeningConfigurations.Closed +=
                    WindowClosedOpenings;
                _singletonOpeningConfigurations.Closed +=
                    WindowClosedOpenings;
                if (owner != null)
                {
                    owner.Closed -= OwnerClosedOpenings;
                    owner.Closed += OwnerClosedOpenings;
                }
            }
            return _singletonOpeningConfigurations;
        }
        /// <summary>
        /// Clearing the reference as closing starts means a later GetForm call builds a new window
        /// instead of using one that is being closed.
        /// </summary>
        public static void form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                _singleton = null;
            }
            catch { }
        }
        public static void form_ClosingOpenings(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                _singletonOpeningConfigurations = null;
            }
            catch { }
        }

        /// <summary>
        /// Owner Closed handler; closes the framing report if one is open, and its own close
        /// handlers then clear the field.
        /// </summary>
        public static void OwnerClosed(object sender, EventArgs e)
        {
            try
            {
                if (_singleton != null)
                {
                    _singleton.Close();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Owner Closed handler for the opening configuration report, mirroring OwnerClosed.
        /// </summary>
        public static void OwnerClosedOpenings(object sender, EventArgs e)
        {
            try
            {
                if (_singletonOpeningConfigurations != null)
                {
                    _singletonOpeningConfigurations.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the framing report reference again once the window has closed.
        /// </summary>
        public static void WindowClosed(object sender, EventArgs e)
        {
            try
            {
                _singleton = null;
            }
            catch
            {
            }
        }
        public static void WindowClosedOpenings(object sender, EventArgs e)
        {
            try
            {
                _singletonOpeningConfigurations = null;
            }
            catch
            {
            }
        }

        private static void PrepareForReport()
        {
        }

        /// <summary>
        /// Metoda pro v6
        /// </summary>
        public static void Log(CommonTypeInfoBase typeOfLogItem, string framingUid, string subMessage)
        {
            // Any failure while creating or adding the entry is swallowed, so logging never
            // interrupts the caller.
            try
            {
                // Only TypeInfo is set, so every getter on the entry reads from this
                // CommonTypeInfoBase.
                var logItem = new AssemblyErrorLogItemFraming();
                logItem.Message = subMessage;
                logItem.TypeInfo = typeOfLogItem;
                logItem.FramingUid = framingUid;
                LogItems.Add(logItem);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Metoda pro v8
        /// </summary>
        public static void Log(SerializedType typeOfLogItem, string framingUid, string subMessage, string configurationPath = "")
        {
            try
            {
                // Fills TypeInfo2 and the configuration path; TypeInfo stays null, so the getters
                // fall through to TypeInfo2.
                var logItem = new AssemblyErrorLogItemFraming();
                logItem.Message = subMessage;
                logItem.TypeInfo2 = typeOfLogItem;
                logItem.FramingUid = framingUid;
                logItem.ConfigurationPath = configurationPath;
                LogItems.Add(logItem);
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// One missing type record; the getters check TypeInfo first, then TypeInfo2, then TypeInfo3,
    /// and use the first that is set.
    /// </summary>
    public class AssemblyErrorLogItemFraming  : ITypeUIDAndUpdate
    {
        public CommonTypeInfoBase TypeInfo { get; set; }
        public SerializedType TypeInfo2 { get; set; }
        public OriginalTypeInfoNotFoundInCurrentProject TypeInfo3 { get; set; }

        /// <summary>
        /// Returns the UID of the type originally looked for: when the source has an
        /// OriginallyNotFoundInProject record, that record's UID is returned instead of the current
        /// one.
        /// </summary>
        public string TypeUID
        {
            get
            {
                if (TypeInfo != null)
                {
                    if (TypeInfo.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo.OriginallyNotFoundInProject.TypeUID;
                    }
                    return TypeInfo.TypeUID;
                }
                if (TypeInfo2 != null)
                {
                    if (TypeInfo2.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo2.OriginallyNotFoundInProject.TypeUID;
                    }
                    return TypeInfo2.TypeUID;
                }
                if (TypeInfo3 != null)
                {
                    return TypeInfo3.TypeUID;
                }

                return string.Empty;
            }
            // Writes to every non-null source, but never to an OriginallyNotFoundInProject record.
            // For example, after setting "B" on an entry whose original UID is "A", TypeUID still
            // reads "A" while NewTypeUID reads "B".
            set
            {
                if (TypeInfo != null)
                {
                    TypeInfo.TypeUID = value;
                }
                if (TypeInfo2 != null)
                {
                    TypeInfo2.TypeUID = value;
                }
                if (TypeInfo3 != null)
                {
                    TypeInfo3.TypeUID = value;
                }
            }
        }
        /// <summary>
        /// Current UID of the first source that is set, ignoring any original record; this is the
        /// value a replacement type writes.
        /// </summary>
        public string NewTypeUID
        {
            get
            {
                if (TypeInfo != null)
                {
                    return TypeInfo.TypeUID;
                }
                if (TypeInfo2 != null)
                {
                    return TypeInfo2.TypeUID;
                }
                if (TypeInfo3 != null)
                {
                    return TypeInfo3.TypeUID;
                }

                return string.Empty;
            }
            set
            {
                if (TypeInfo != null)
                {
                    TypeInfo.TypeUID = value;
                }
                if (TypeInfo2 != null)
                {
                    TypeInfo2.TypeUID = value;
                }
                if (TypeInfo3 != null)
                {
                    TypeInfo3.TypeUID = value;
                }
            }
        }
        public string FramingUid { get; set; } = "";
        public string ConfigurationPath { get; set; } = "";
        public string Message { get; set; } = "";
        public string LocationOnForm { get; set; } = "";

        /// <summary>
        /// Refreshes TypeInfo and TypeInfo2 from the given Revit document; TypeInfo3 is not
        /// touched.
        /// </summary>
        public void Update(Autodesk.Revit.DB.Document doc)
        {
            TypeInfo?.UpdateTypeInfo(doc);
            TypeInfo2?.UpdateTypeInfo(doc, false);
        }

        /// <summary>
        /// Display name formed as "family: type", taken from the original record when there is one;
        /// empty when no source is set.
        /// </summary>
        public string Name
        {
            get
            {
                if (TypeInfo != null)
                {
                    if (TypeInfo.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo.OriginallyNotFoundInProject.TypeFamilyName + ": " + TypeInfo.OriginallyNotFoundInProject.TypeName;
                    }
                    else
                    {
                        return TypeInfo.TypeFamilyName + ": " + TypeInfo.TypeName;
                    }
                }
                else if (TypeInfo2 != null)
                {
                    if (TypeInfo2.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo2.OriginallyNotFoundInProject.TypeFamilyName + ": " + TypeInfo2.OriginallyNotFoundInProject.TypeName;
                    }
                    else
                    {
                        return TypeInfo2.TypeFamilyName + ": " + TypeInfo2.TypeName;
                    }
                }
                else if (TypeInfo3 != null)
                {
                    return TypeInfo3.TypeFamilyName + ": " + TypeInfo3.TypeName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Family of the type that was missing, which means the original record when it exists;
        /// TypeFamilyName below gives the current family.
        /// </summary>
        public string MissingTypeFamilyName
        {
            get
            {
                if (TypeInfo != null)
                {
                    if (TypeInfo.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo.OriginallyNotFoundInProject.TypeFamilyName;
                    }
                    return TypeInfo.TypeFamilyName;
                }
                if (TypeInfo2 != null)
                {
                    if (TypeInfo2.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo2.OriginallyNotFoundInProject.TypeFamilyName;
                    }
                    return TypeInfo2.TypeFamilyName;
                }
                if (TypeInfo3 != null)
                {
                    return TypeInfo3.TypeFamilyName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Type name of the type that was missing, chosen the same way as MissingTypeFamilyName.
        /// </summary>
        public string MissingTypeName
        {
            get
            {
                if (TypeInfo != null)
                {
                    if (TypeInfo.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo.OriginallyNotFoundInProject.TypeName;
                    }
                    return TypeInfo.TypeName;
                }
                if (TypeInfo2 != null)
                {
                    if (TypeInfo2.OriginallyNotFoundInProject != null)
                    {
                        return TypeInfo2.OriginallyNotFoundInProject.TypeName;
                    }
                    return TypeInfo2.TypeName;
                }
                if (TypeInfo3 != null)
                {
                    return TypeInfo3.TypeName;
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Current family name, ignoring any original record.
        /// </summary>
        public string TypeFamilyName
        {
            get
            {
                if (TypeInfo != null)
                {
                    return TypeInfo.TypeFamilyName;
                }
                if (TypeInfo2 != null)
                {
                    return TypeInfo2.TypeFamilyName;
                }
                if (TypeInfo3 != null)
                {
                    return TypeInfo3.TypeFamilyName;
                }
                return string.Empty;
            }
        }

        public string TypeName
        {
            get
            {
                if (TypeInfo != null)
                {
                    return TypeInfo.TypeName;
                }
                if (TypeInfo2 != null)
                {
                    return TypeInfo2.TypeName;
                }
                if (TypeInfo3 != null)
                {
                    return TypeInfo3.TypeName;
                }
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Interaction logic for FramingMissingTypesReportFixTypes.xaml
    /// </summary>
    public partial class FramingMissingTypesReportFixTypes : System.Windows.Window
    {
        private string GroupingHeader = "LocationOnForm";
        public Action Refresh;
        private FramingMissingTypesLogerVm vm;

        public FramingMissingTypesReportFixTypes(RepairMissingTypesVM vm)
        {
            InitializeComponent();
            InitData(vm);
        }

        /// <summary>
        /// Setting DataContext to null first forces the bindings to re-evaluate even when the same
        /// view model instance is passed again.
        /// </summary>
        public void InitData(RepairMissingTypesVM vm)
        {
            this.DataContext = null;
            this.DataContext = vm;
            
            // The grid is bound directly to the view model's Items rather than through a binding
            // in XAML.
            dataGridItems.ItemsSource = vm.Items;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Refresh is optional; nothing happens when no callback has been assigned.
            if (Refresh != null)
                Refresh();
        }

        private void ButtonBase_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // In WPF, setting DialogResult throws when the window was not opened with
                // ShowDialog; the exception is swallowed so Close still runs.
                this.DialogResult = true;
            }
            catch
            {
            }
            this.Close();
        }
    }
}
