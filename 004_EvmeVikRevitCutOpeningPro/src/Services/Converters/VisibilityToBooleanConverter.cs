/*
 * Converts between Visibility and bool for WPF bindings with a per-instance toggle. The first
 * Convert returns false, and the next ConvertBack returns Visible. After that, Visible maps to
 * true and true maps to Visible, while anything else maps to false or Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using EvmeVik.Global;

namespace EvmeVik.Revit.CutOpeningPro.Services.Converters
{
    public class VisibilityToBooleanConverter : MarkupExtension, IValueConverter
    {
        private State _togleState = State.First;
        public VisibilityToBooleanConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_togleState == State.First)
            {
                _togleState = State.Second;
                return false;
            }

            return (Visibility)value == Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_togleState == State.Second)
            {
                _togleState = State.None;
                return Visibility.Visible;
            }

            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Returning the instance itself means each XAML use gets one converter object, and every
        /// conversion through it shares its toggle state.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
