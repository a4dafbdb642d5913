/*
 * Code-behind for the WPF window of the heating system load calculation: the constructor builds
 * the XAML controls, then runs the control loading and value-setting steps in that order.
 */
using EvmeVik.Revit.Extentions.Classes;
using EvmeVik.Revit.UnitUtilities;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using System.Windows;
using System.Windows.Controls;
using Window = System.Windows.Window;

namespace EvmeVik.Revit.Extentions.Calculate.Heating {
    /// <summary>
    /// Логика взаимодействия для CalculateHeatingModelWindow.xaml
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public partial class CalculateHeatingModelWindow : Window {

        #region  Поля






        #endregion

        #region Конструкторы
        public CalculateHeatingModelWindow() {
            InitializeComponent();
            ControlsLoading();
            ControlsSetValue();

            // Assigned after those steps, so this caption replaces any title given in the XAML or
            // set by them.
            Title = "Расчет нагрузки системы отопления";
        }

        #endregion
    }
    }
