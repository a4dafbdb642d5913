/*
 * Turns a bound alignment value into an EnumerationMember that carries the parsed
 * JoinItemAllignType and its multilanguage description. It also turns a selected member back into
 * the bare JoinItemAllignType. ProvideValue returns the instance, so XAML can use the converter
 * inline as a markup extension.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.View.UserControls
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;
    using EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions;
    using static EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions.MultilangEnumerationExtension;
    using Classes.Joins.CustomFramingJoins.Model;
    using Classes.Joins.CustomFramingJoins.View.Converters;
    using FramingJoins.JoinTypes;

    public class EnumAAConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new member is built from the incoming value and returned.
            EnumerationMember enumItem = new EnumerationMember();

            // The value is parsed through its string form; a null value or text naming no member
            // leaves the default JoinItemAllignType (underlying value zero), and that default is
            // what gets shown.
            Enum.TryParse<JoinItemAllignType>(value?.ToString(), out JoinItemAllignType changedHostAllignType);

            // The member's Value is set to the parsed alignment type.
            enumItem.Value = changedHostAllignType;
            enumItem.Description =enumItem.Description = MultilangEnumerationConv.GetMultilanguageString(enumItem.Value);

            return enumItem;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects an EnumerationMember whose Value holds a JoinItemAllignType; any other input
            // makes this cast throw.
            return (JoinItemAllignType)(value as EnumerationMember).Value;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
