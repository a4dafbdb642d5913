/*
 * Builds the list of assembly view types offered as views from the bound array of multilingual
 * enumeration members. It drops the legend and sheet types and three schedule kinds, then sorts
 * what is left by description. Only the first bound value is read. If anything throws, that first
 * value is returned unchanged.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;


namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class MultiBindingSmartViewsOrdered : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var ques = (values[0] as MultilangEnumerationExtension.EnumerationMember[]).ToList();

                // Five separate RemoveAll passes each remove one view type, and a type that is
                // absent from the array simply removes nothing.
                ques.RemoveAll(x => { return ((Classes.WorkShop.RevitAssemblyViewType)x.Value) == Classes.WorkShop.RevitAssemblyViewType.Legend; });

                ques.RemoveAll(x => { return ((Classes.WorkShop.RevitAssemblyViewType)x.Value) == Classes.WorkShop.RevitAssemblyViewType.ScheduleMaterialakeoff; });

                ques.RemoveAll(x => { return ((Classes.WorkShop.RevitAssemblyViewType)x.Value) == Classes.WorkShop.RevitAssemblyViewType.SchedulePartList; });

                ques.RemoveAll(x => { return ((Classes.WorkShop.RevitAssemblyViewType)x.Value) == Classes.WorkShop.RevitAssemblyViewType.SingleCategorySchedule; });

                ques.RemoveAll(x => { return ((Classes.WorkShop.RevitAssemblyViewType)x.Value) == Classes.WorkShop.RevitAssemblyViewType.Sheet; });

                // Sorting happens after filtering and uses each member's Description string.
                // OrderBy is stable, so members with equal descriptions keep their relative order.
                return ques.OrderBy(x => x.Description).ToArray();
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
