/*
 * Maps a CustomTabControlHeaderColor value to a tab header brush, and can be used as its own
 * markup extension in XAML. Unlike the other two converters it covers four states: Ready gives
 * forest green, Empty gives red, Set gives amber and NewItem gives pure blue. Null, non-enum and
 * unparsable input, and any other member, give opaque black.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;


namespace EvmeVik.CommonControls.UI.TreeConfiguration.Converters
{
    public class EnumToHeaderColorConverter : MarkupExtension, IValueConverter
    {
        #region Constructors

        public EnumToHeaderColorConverter()
        {
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Opaque black is the result when nothing below matches or when an exception is
            // caught.
            SolidColorBrush retVal = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            try
            {
                // A null value throws here and is caught, so the result is black.
                if (value.GetType().IsEnum)
                {
                    // The value is parsed by its member name, so an enum of a different type whose
                    // name matches is mapped too.
                    var c = (CustomTabControlHeaderColor)Enum.Parse(typeof(CustomTabControlHeaderColor),
                                                      value.ToString());


                    if (c == CustomTabControlHeaderColor.Ready)
                    {
                        retVal = new SolidColorBrush(Colors.ForestGreen);
                    }
                    else if (c == CustomTabControlHeaderColor.Empty)
                    {
                        retVal = new SolidColorBrush(Color.FromArgb(255, 255, 91, 91));
                    }
                    else if (c == CustomTabControlHeaderColor.Set)
                    {
                        retVal = new SolidColorBrush(Color.FromArgb(255, 255, 200, 0));
                    }
                    else if (c == CustomTabControlHeaderColor.NewItem)
                    {
                        // Opaque pure blue, the only color NewItem gets in any of these
                        // converters.
                        retVal = new SolidColorBrush(Color.FromRgb(0, 0, 255));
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
