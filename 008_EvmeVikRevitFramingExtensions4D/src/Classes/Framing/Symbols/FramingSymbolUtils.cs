namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Symbols
{
    public static class FramingSymbolUtils
    {
        /// <summary>
        /// Set once the user was told that a member type could not be made because type creation
        /// is disabled; a command cancelled for it then ends as Succeeded.
        /// </summary>
        public static bool ErrorMessageShownDisabledTypeCreation { get; set; }
    }
}
