/*
 * Exposes one static lookup that turns a localization key into display text by passing it straight
 * to Ac.Mui.Localization.GetString.
 */
using Ac.Mui;
using EvmeVik.Revit.FramingDimensioning.Common.Messaging;
using Prism.Events;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace EvmeVik.Revit.FramingDimensioning.Plugin
{
    public static class LocalizationManager
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this call into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLocalizedString(string key)
        {
            // Delegate to the main localization system
            return Ac.Mui.Localization.GetString(key);
        }
    }
}
