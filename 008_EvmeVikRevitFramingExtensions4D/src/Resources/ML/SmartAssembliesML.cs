/*
 * Turns a smart assemblies key into display text by asking the localization lookup for the key and
 * passing it a default taken from the built-in English table.
 */
using System.Collections.Generic;
using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Resources.ML
{
    /// <summary>
    /// The smart assemblies texts (the assembly report's warnings): the localized text of a key,
    /// else its English text.
    /// </summary>
    public static class SmartAssembliesML
    {
        /// <summary>
        /// Keys are the SmartAssemblies constants; two of the texts hold a {0} placeholder that the
        /// caller fills by string formatting.
        /// </summary>
        private static readonly Dictionary<string, string> English = new Dictionary<string, string>
        {
            { SmartAssemblies.warnSettingAssemblyViewNameFailed, "The view name \"{0}\" could not be set." },
            { SmartAssemblies.warnTitleBlockNotFoundInCurentProject, "The title block \"{0}\" was not found in the current project." },
            { SmartAssemblies.warnNoAssemblyRotationTransformSet, "No rotation was set for the assembly." },
            { SmartAssemblies.warnAssemblyViewCreationNotAllowed, "Assembly views cannot be created for this assembly." },
            { SmartAssemblies.warnMainElementHasNoMaterial, "The main element of the assembly has no material." },
            { SmartAssemblies.warnMainElementMaterialDoesNotMatchAnyFaceMaterial, "The material of the main element matches none of its face materials." },
            { SmartAssemblies.warnCalculateAssemblyWeightFailed, "The assembly weight could not be calculated: " },
        };

        public static string GetString(string key)
        {
            // A key missing from the table passes itself as the default, so GetString("x") yields
            // "x" unless localization knows it.
            return Localization.GetString(key, English.TryGetValue(key, out var text) ? text : key);
        }
    }
}
