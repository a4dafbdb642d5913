namespace EvmeVik.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Profiles of the openings frames are built around.
    /// </summary>
    public static class OpeningProfilesUtilities
    {
        /// <summary>
        /// When true, a profile that needs the model regenerated is read in a sub-transaction that
        /// is rolled back, instead of regenerating the model.
        /// </summary>
        public static bool OPTIMIZATION_REPLACE_REGENERATE_WITH_ROLLBACK { get; set; }
    }
}
