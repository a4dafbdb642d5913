/*
 * Gives each smart assemblies warning a key constant whose value equals its own name, so callers
 * pass a checked identifier rather than a bare string; SmartAssembliesML maps the keys to text.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Resources.ML
{
    /// <summary>
    /// Keys of the smart assemblies texts; SmartAssembliesML gives their text.
    /// </summary>
    public static class SmartAssemblies
    {
        public const string warnSettingAssemblyViewNameFailed = "warnSettingAssemblyViewNameFailed";
        public const string warnTitleBlockNotFoundInCurentProject = "warnTitleBlockNotFoundInCurentProject";
        public const string warnNoAssemblyRotationTransformSet = "warnNoAssemblyRotationTransformSet";
        public const string warnAssemblyViewCreationNotAllowed = "warnAssemblyViewCreationNotAllowed";
        public const string warnMainElementHasNoMaterial = "warnMainElementHasNoMaterial";
        public const string warnMainElementMaterialDoesNotMatchAnyFaceMaterial = "warnMainElementMaterialDoesNotMatchAnyFaceMaterial";
        /// <summary>
        /// Its English text ends with ": ", ready for the failure's reason to be appended.
        /// </summary>
        public const string warnCalculateAssemblyWeightFailed = "warnCalculateAssemblyWeightFailed";
    }
}
