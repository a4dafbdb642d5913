using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Ac.Mui
{
    /// <summary>
    /// Looks up the product's localized texts by key. The texts come from the "MuiResource"
    /// resources embedded in the calling assembly (and in this one), read for the current
    /// Language. A key without a text gives the caller's default, or the key itself.
    /// </summary>
    public static class Localization
    {
        private const string MuiResourceSuffix = "MuiResource.resources";

        private static readonly Dictionary<Assembly, List<ResourceManager>> _managers = new Dictionary<Assembly, List<ResourceManager>>();

        private static string _language = "en";

        /// <summary>
        /// Two-letter language of the texts, "en" by default. A blank or unknown name keeps the
        /// neutral (English) texts.
        /// </summary>
        public static string Language
        {
            get { return _language; }
            set { _language = string.IsNullOrWhiteSpace(value) ? "en" : value.Trim(); }
        }

        /// <summary>
        /// When true, a key without a text comes back marked as "[key]", so untranslated places
        /// show up in the UI.
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// The text for key, or the key itself when no resource holds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string key)
        {
            return Find(Assembly.GetCallingAssembly(), key) ?? Missing(key, key);
        }

        /// <summary>
        /// The text for key, or defaultValue when no resource holds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string key, string defaultValue)
        {
            return Find(Assembly.GetCallingAssembly(), key) ?? Missing(key, defaultValue);
        }

        private static string Missing(string key, string value)
        {
            return DebugMode ? "[" + key + "]" : value;
        }

        private static string Find(Assembly caller, string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            CultureInfo culture = GetCulture();
            foreach (var assembly in new[] { caller, typeof(Localization).Assembly }.Distinct())
            {
                foreach (var manager in GetManagers(assembly))
                {
                    try
                    {
                        string text = manager.GetString(key, culture);
                        if (text != null)
                            return text;
                    }
                    catch (MissingManifestResourceException)
                    {
                    }
                }
            }
            return null;
        }

        private static CultureInfo GetCulture()
        {
            try
            {
                return CultureInfo.GetCultureInfo(_language);
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }

        private static List<ResourceManager> GetManagers(Assembly assembly)
        {
            lock (_managers)
            {
                List<ResourceManager> managers;
                if (!_managers.TryGetValue(assembly, out managers))
                {
                    managers = new List<ResourceManager>();
                    try
                    {
                        foreach (string name in assembly.GetManifestResourceNames())
                        {
                            if (name.EndsWith(MuiResourceSuffix, StringComparison.OrdinalIgnoreCase))
                                managers.Add(new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly));
                        }
                    }
                    catch (NotSupportedException)
                    {
                        // Dynamic assemblies hold no manifest resources.
                    }
                    _managers[assembly] = managers;
                }
                return managers;
            }
        }
    }
}
