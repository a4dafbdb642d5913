/*
 * Code-behind for a second heating load calculation window, built the same way: XAML controls
 * first, then the loading step, then the value step, then the caption.
 */
using EvmeVik.Revit.Extentions.Classes;
using EvmeVik.Revit.UnitUtilities;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows;
using System.Windows.Controls;
using Window = System.Windows.Window;

namespace EvmeVik.Revit.Extentions.Calculate.Heating {
    /// <summary>
    /// Логика взаимодействия для CalculateHeatingWindow.xaml
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public partial class CalculateHeatingWindow : Window {

        #region  Поля






        #endregion

        #region Конструкторы
        public CalculateHeatingWindow() {
            InitializeComponent();
            // Must follow InitializeComponent, because the controls declared in XAML exist only
            // once it has returned.
            ControlsLoading();
            ControlsSetValue();
            // Set last, so it overrides any title from the XAML or the two control steps.
            Title = "Расчет нагрузки системы отопления";
        }

        #endregion
        #region Методы





        #endregion
    }
    }
