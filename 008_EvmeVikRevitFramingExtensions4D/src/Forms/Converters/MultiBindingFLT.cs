/*
 * Filters an array of enumeration members bound from XAML, dropping each member whose value equals
 * a layer type that the global settings report as disabled. The converter is also its own markup
 * extension. If the filtering throws, the first bound value is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using static EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions.EnumerationExtension;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class MultiBindingFLT : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var enumerationMembers = values[0] as EnumerationMember[];

                List<EnumerationMember> tmp = enumerationMembers.ToList();

                // Each disabled layer type runs its own RemoveAll pass over the copy made by
                // ToList, so the bound array itself is never altered.
                GLOBAL_SETTINGS.GetDisabledLayerTypes().ForEach(dis =>
                {
                    tmp.RemoveAll(x => { return (Frame.Layers.FrameLayerType)x.Value == dis; });
                });

                return tmp.ToArray();

            }
            catch 
            {}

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
