/*
 * Keeps only the schedule entries of a bound array of multilingual enumeration members, testing
 * each member's assembly view type with the schedule check. The filter runs only when a second
 * bound value holding a view type is present, and that selected value is never compared with the
 * members.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions;
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;


namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class MultiBindingSchedulesOnly : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var ques = (values[0] as MultilangEnumerationExtension.EnumerationMember[]).ToList();

                if (values.Length > 1)
                {
                    if (values[1] is Classes.WorkShop.RevitAssemblyViewType)
                    {
                        ques.RemoveAll(x => { return !Classes.WorkShop.AssemblyViewTypeUtiltes.IsSchedule(((Classes.WorkShop.RevitAssemblyViewType)x.Value)); });
                    }


                }

                return ques.ToArray();
            }
            catch { }

            // After an exception, a null values array gives null, and otherwise the first bound
            // value is returned unfiltered.
            if (values == null) return null;

            return values.FirstOrDefault();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
