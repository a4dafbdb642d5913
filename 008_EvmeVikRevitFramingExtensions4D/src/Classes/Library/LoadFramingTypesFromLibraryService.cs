namespace EvmeVik.Revit.FramingExtensions4D.Classes.Library
{
    /// <summary>
    /// Loading of framing family types from the tool's library.
    /// </summary>
    public static class LoadFramingTypesFromLibraryService
    {
        /// <summary>
        /// The library folder of the framing member families.
        /// </summary>
        public const string MainFamilies = "Framing Families";

        /// <summary>
        /// The library folder of the gravity point and grid families of workshop drawings.
        /// </summary>
        public const string GravityPointAndGridFamilies = "Gravity Point And Grid Families";
    }
}
