using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    /// <summary>
    /// The smart assemblies (dimensioning) setups as the tools read them.
    /// </summary>
    public static class SmartAssembliesCache
    {
        /// <summary>
        /// Every stored setup, read from the setups folder at each call; the document's own are
        /// the same.
        /// </summary>
        public static List<SmartAssembliesSettingsVM> GetAllDimensioningConfigsFull(Document doc)
        {
            return AssemblyWorkshopConfigRepository.GetRepository().GetConfigBaseInfo();
        }
    }
}
