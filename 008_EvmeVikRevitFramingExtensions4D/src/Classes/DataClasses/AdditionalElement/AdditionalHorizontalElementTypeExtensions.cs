/*
 * Adds an extension method that tells whether an additional horizontal element type value is
 * AddedAsExternalElement.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement {
    public static class AdditionalHorizontalElementTypeExtensions {
        public static bool IsExternal(this AdditionalHorizontalElementType enu) {
            // Any other value, including an undefined integer cast to the enum, returns false.
            return enu == AdditionalHorizontalElementType.AddedAsExternalElement;
        }
    }
}
