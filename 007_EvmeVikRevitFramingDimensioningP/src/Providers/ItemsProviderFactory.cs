/*
 * Creates the ItemsProvider for a Revit application, letting a caller replace the default
 * construction through a static factory delegate.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public static class ItemsProviderFactory
    {
        /// <summary>
        /// Static and shared: once set, every Create call uses it instead of constructing a new
        /// ItemsProvider.
        /// </summary>
        public static Func<UIApplication, ItemsProvider> ExternalItemsProviderFactory; 

        public static ItemsProvider Create(UIApplication uiApp)
        {
            if (ExternalItemsProviderFactory != null)
            {
                return ExternalItemsProviderFactory(uiApp);
            }

            return new ItemsProvider(uiApp);
        }

    }
}
