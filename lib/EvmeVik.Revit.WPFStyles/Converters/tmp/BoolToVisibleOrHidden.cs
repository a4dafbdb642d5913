using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EvmeVik.Revit.WPFStyles.Converters.tmp
{
    /// <summary>
    /// true gives Visible, anything else Hidden (the element keeps its space); back, Visible gives
    /// true.
    /// </summary>
    public class BoolToVisibleOrHidden : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility v && v == Visibility.Visible;
        }
    }
}
