using System;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions
{
    /// <summary>
    /// The translated enum members sorted by their display text.
    /// </summary>
    public class MultilangEnumerationExtensionOrdered : MultilangEnumerationExtension
    {
        public MultilangEnumerationExtensionOrdered(Type enumType) : base(enumType, true)
        {
        }
    }
}
