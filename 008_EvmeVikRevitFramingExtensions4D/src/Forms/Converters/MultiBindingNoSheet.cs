/*
 * Narrows a bound array of multilingual enumeration members holding assembly view types, using the
 * selected view type passed as the second bound value. When that second value is present and has
 * the right type, schedule entries are always removed. The Sheet entry stays only while Sheet is
 * the current selection, so a sheet choice can still be shown. Any exception falls back to
 * returning the first bound value.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions;
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;


namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class MultiBindingNoSheet : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var ques = (values[0] as MultilangEnumerationExtension.EnumerationMember[]).ToList();



                // With only one bound value, or with a second value of another type, the whole
                // list is returned unfiltered as a new array.
                if (values.Length > 1)
                {
                    if (values[1] is Classes.WorkShop.RevitAssemblyViewType )
                    {
                        if (((Classes.WorkShop.RevitAssemblyViewType)values[1] ) != Classes.WorkShop.RevitAssemblyViewType.Sheet)
                        {

                            ques.RemoveAll(x => { return ((Classes.WorkShop.RevitAssemblyViewType)x.Value) == Classes.WorkShop.RevitAssemblyViewType.Sheet; });
                        }
                        ques.RemoveAll(x => { return Classes.WorkShop.AssemblyViewTypeUtiltes.IsSchedule(((Classes.WorkShop.RevitAssemblyViewType)x.Value)); });

                    }

                }
                
                return ques.ToArray();



            }
            catch { }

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
