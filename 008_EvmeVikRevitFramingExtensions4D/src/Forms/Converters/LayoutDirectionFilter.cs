/*
 * Filters an array of enumeration members in a multi-binding so that only the layout directions
 * allowed for a given rule remain. The binding supplies the member array, the SDRule and a
 * fallback value, in that order. Each member's value goes through LayoutDirectionEnumUtils, and
 * the members that pass come back as an array of the same element type. Other input types, or an
 * exception, yield the fallback instead.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class LayoutDirectionFilter : MarkupExtension, IMultiValueConverter
    {
        public LayoutDirectionFilter()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values[0] != null &&
                    values[1] != null)
                {
                    bool filtered = true;
                    // The converter parameter selects filtered mode. If the parameter cannot be
                    // parsed, filtered ends up false, because TryParse sets its out value to false
                    // on failure.
                    bool.TryParse(parameter.ToString(), out filtered);

                    // Both member array types are handled the same way, and the result keeps the
                    // input's element type and order.
                    if (values[0] is MultilangEnumerationExtension.EnumerationMember[] members)
                    {
                        var guiMembers = members.ToList();
                        var members2 = new System.Collections.Generic.List<MultilangEnumerationExtension.EnumerationMember>();

                        foreach (var member in guiMembers)
                        {
                            // The unboxing cast throws if a member's value is not a
                            // LayoutDirection, and the catch then returns the fallback. A
                            // values[1] that is not an SDRule is passed on as null.
                            if (LayoutDirectionEnumUtils
                                .IsLayoutDirectionAllowed((LayoutDirection)member.Value, values[1] as SDRule, filtered))
                            {
                                members2.Add(member);
                            }
                        }

                        return members2.ToArray();
                    }
                    else if(values[0] is MultilangEnumerationExtensionOrdered.EnumerationMember[] members2)
                    {
                        var guiMembers = members2.ToList();
                        var members3 = new System.Collections.Generic.List<MultilangEnumerationExtensionOrdered.EnumerationMember>();

                        foreach (var member in guiMembers)
                        {
                            if (LayoutDirectionEnumUtils
                                .IsLayoutDirectionAllowed((LayoutDirection)member.Value, values[1] as SDRule, filtered))
                            {
                                members3.Add(member);
                            }
                        }

                        return members3.ToArray();
                    }
                }
            }

            catch
            {

            }

            // Reached when the members or the rule are null, when the array has another type, or
            // when filtering threw.
            return values[2];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        /// <summary>
        /// Returning the instance lets XAML use the converter inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
