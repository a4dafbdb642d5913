/*
 * Maps a CustomTabControlHeaderColor value to the background brush of a button, and can be used
 * directly in XAML because ProvideValue returns the converter itself. Convert parses the value by
 * its name into CustomTabControlHeaderColor, so any enum whose member name matches is mapped too.
 * Ready gives light green and Empty gives light red. Every other case, including non-enum values
 * and names that fail to parse, keeps the pale yellow default.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;


namespace EvmeVik.CommonControls.UI.TreeConfiguration.Converters
{
    public class EnumButtonColorConverter : MarkupExtension, IValueConverter
    {
        #region Constructors

        public EnumButtonColorConverter()
        {
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Opaque pale yellow (R 255, G 255, B 128) is the result for every case not matched
            // below, such as Set or NewItem.
            SolidColorBrush retVal = new SolidColorBrush(Color.FromArgb(255, 255, 255, 128));
            // A null value falls back to yellow.
            if (value != null && value.GetType().IsEnum)
            {
                // Enum.Parse throws for a name that CustomTabControlHeaderColor does not define;
                // the catch then returns the yellow default.
                try
                {
                    CustomTabControlHeaderColor c =
                        (CustomTabControlHeaderColor)Enum.Parse(typeof(CustomTabControlHeaderColor),
                        value.ToString());


                    if (c == CustomTabControlHeaderColor.Ready)
                    {
                        // Copies the RGB parts of the System.Drawing LightGreen color into an
                        // opaque WPF color.
                        retVal = new SolidColorBrush(Color.FromRgb(System.Drawing.Color.LightGreen.R, System.Drawing.Color.LightGreen.G, System.Drawing.Color.LightGreen.B));
                    }
                    else if (c == CustomTabControlHeaderColor.Empty)
                    {
                        retVal = new SolidColorBrush(Color.FromArgb(255, 255, 115, 115));
                    }

                }
                catch
                {
                    return retVal;
                }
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
        /// Returning this lets XAML use the converter inline as a markup extension, with no
        /// resource declaration.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
