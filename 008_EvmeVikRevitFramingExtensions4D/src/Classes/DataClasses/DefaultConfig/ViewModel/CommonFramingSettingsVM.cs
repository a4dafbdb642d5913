using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    /// <summary>
    /// Settings page of the settings common to the whole frame.
    /// </summary>
    public class CommonFramingSettingsVM : IRuleParameterExtendedProvider
    {
        public CommonFramingSettingsVM(CommonWallFrameInfo settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// The edited settings, the configuration's own instance.
        /// </summary>
        public CommonWallFrameInfo Settings { get; }

        public string TAG { get; set; }

        public string DisplayName { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }
    }
}
