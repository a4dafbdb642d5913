using System;
using System.Linq;
using System.Windows.Markup;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions
{
    /// <summary>
    /// Markup extension like MultilangEnumerationExtension (the enum's members with their
    /// translated captions), the members sorted by caption and given as this extension's own
    /// EnumerationMember items, so converters can tell the ordered lists apart.
    /// </summary>
    public class MultilangEnumerationExtensionOrdered : MarkupExtension
    {
        public class EnumerationMember
        {
            public string Description { get; set; }
            public object Value { get; set; }
        }

        private readonly MultilangEnumerationExtension _captions;

        public MultilangEnumerationExtensionOrdered(Type enumType)
        {
            _captions = new MultilangEnumerationExtension(enumType);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Enum.GetValues(Nullable.GetUnderlyingType(_captions.EnumType) ?? _captions.EnumType).Cast<object>()
                .Select(x => new EnumerationMember { Value = x, Description = _captions.GetMultilanguageString(x) })
                .OrderBy(x => x.Description)
                .ToArray();
        }
    }
}
