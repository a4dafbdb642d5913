/*
 * Packs a bound rule, a group name and an optional smart-details configuration into one
 * SDRuleWithGroupName for a multi-binding. When the rule is null or building the object throws,
 * the plain name from values[1] is returned instead.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class RuleAndGroupName : MarkupExtension, IMultiValueConverter
    {
        public RuleAndGroupName()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values[0] != null)
                {
                    var sdRuleWithName = new SDRuleWithGroupName();
                    // The as casts leave a field null when a bound value has another type, rather
                    // than throwing.
                    sdRuleWithName.rule = values[0] as SDRule;
                    sdRuleWithName.Name = values[1] as string;
                    // The configuration source is optional, so two-source bindings still work.
                    if (values.Length > 2)
                        sdRuleWithName.DetailsConfig = values[2] as SmartDetailsConfiguration;

                    return sdRuleWithName;
                }
            }

            catch
            {

            }

            return values[1];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        /// <summary>
        /// Returning the instance lets XAML use the converter inline.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
