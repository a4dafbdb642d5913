/*
 * Maps a CustomTabControlHeaderColor value to a list item brush and can be used inline in XAML as
 * its own markup extension. Ready gives green, Empty gives red and Set gives amber. Every other
 * input falls back to the same green as Ready. That includes other members, unparsable names,
 * non-enum values and null.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;


namespace EvmeVik.CommonControls.UI.TreeConfiguration.Converters
{
    public class EnumListBoxColorConverter : MarkupExtension, IValueConverter
    {
        #region Constructors

        public EnumListBoxColorConverter()
        {
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The default is the same opaque green (62, 222, 33) that Ready gets, so a failed
            // lookup looks the same as Ready.
            SolidColorBrush retVal = new SolidColorBrush(Color.FromArgb(255, 62, 222, 33));
            try
            {
                // A null value throws a NullReferenceException here; the catch returns the green
                // default.
                if (value.GetType().IsEnum)
                {

                    CustomTabControlHeaderColor c =
                        (CustomTabControlHeaderColor)Enum.Parse(typeof(CustomTabControlHeaderColor),
                            value.ToString());


                    if (c == CustomTabControlHeaderColor.Ready)
                    {
                        retVal = new SolidColorBrush(Color.FromArgb(255, 62, 222, 33));
                    }
                    else if (c == CustomTabControlHeaderColor.Empty)
                    {
                        // Opaque light red, R 255, G 91, B 91.
                        retVal = new SolidColorBrush(Color.FromArgb(255, 255, 91, 91));
                    }
                    else if (c == CustomTabControlHeaderColor.Set)
                    {
                        // Opaque amber, R 255, G 200, B 0.
                        retVal = new SolidColorBrush(Color.FromArgb(255, 255, 200, 0));
                    }

                }
            }
            catch
            {

                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// The binding is one-way only, so converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Returning this lets XAML use the converter inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
