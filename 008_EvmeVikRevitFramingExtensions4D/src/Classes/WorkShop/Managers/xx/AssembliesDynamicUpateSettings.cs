/*
 * Loads and saves a single on/off flag for dynamic assembly updates as an XML file through
 * ApplicationData. Get never throws: a failed or empty read gives a new instance with the flag
 * off. Pesisit writes the file and then hands the same instance to
 * GLOBAL_STATE.SMART_ASSEMBLIES_DYNAMIC_SETTINGS when that is set.
 */
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    public class AssembliesDynamicUpateSettings
    {
        static readonly string _fileName = "AssembliesDynamicUpateSettings.xml";

        bool _enableDynamicUpdate;

        public bool EnableDynamicUpdate { get => _enableDynamicUpdate; set => _enableDynamicUpdate = value; }

        public static AssembliesDynamicUpateSettings Get()
        {
            try
            {
                AssembliesDynamicUpateSettings settings = ApplicationData.DeserializeXml(typeof(AssembliesDynamicUpateSettings), _fileName) as AssembliesDynamicUpateSettings;
                if (settings != null)
                {
                    return settings;
                }
            }
            catch { }
            return new AssembliesDynamicUpateSettings();
        }

        public void Pesisit()
        {
            try
            {
                ApplicationData.SerializeXml(this, _fileName);

                // Writing and applying share one try block, so if the write throws, the new
                // setting is not applied to the running state either.
                if (GLOBAL_STATE.SMART_ASSEMBLIES_DYNAMIC_SETTINGS != null)
                {
                    GLOBAL_STATE.SMART_ASSEMBLIES_DYNAMIC_SETTINGS.ApplyDynamicSettings(this);
                }
            }
            catch { }
        }
    }
}
