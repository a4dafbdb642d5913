using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// A workshop drawing configuration kept with one assembly instance, with the dimensioning
    /// setups its views use, instead of the configurations stored in the folders.
    /// </summary>
    public class AssemblyViewInstanceConfig
    {
        public bool IsInstanceConfiguration { get; set; }

        public DefaultWorkShopmanager Configuration { get; set; }

        public List<SmartAssembliesSettingsVM> DimensionConfigurations { get; set; } = new List<SmartAssembliesSettingsVM>();
    }
}
