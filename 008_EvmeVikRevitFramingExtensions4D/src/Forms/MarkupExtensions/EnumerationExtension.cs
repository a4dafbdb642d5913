using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Markup;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions
{
    /// <summary>
    /// Markup extension that turns an enum type into an array of EnumerationMember items (value
    /// plus the member's Description attribute, or its name without one), for combo boxes.
    /// </summary>
    public class EnumerationExtension : MarkupExtension
    {
        public class EnumerationMember
        {
            public string Description { get; set; }
            public object Value { get; set; }
        }

        public EnumerationExtension(Type enumType)
        {
            EnumType = Nullable.GetUnderlyingType(enumType) ?? enumType;
        }

        public Type EnumType { get; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Enum.GetValues(EnumType).Cast<object>()
                .Select(x => new EnumerationMember { Value = x, Description = GetDescription(x) })
                .ToArray();
        }

        private string GetDescription(object enumValue)
        {
            var attr = EnumType.GetField(enumValue.ToString())?
                .GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
            return attr?.Description ?? enumValue.ToString();
        }
    }
}
