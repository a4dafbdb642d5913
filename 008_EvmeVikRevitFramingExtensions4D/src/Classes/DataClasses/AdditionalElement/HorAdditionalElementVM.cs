using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.AdditionalElements.Data;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement
{
    /// <summary>
    /// Settings page of a horizontal (or diagonal) additional element of a frame.
    /// </summary>
    public class HorAdditionalElementVM
    {
        /// <summary>
        /// The page of the element's settings, for a frame of the configuration type; values may
        /// be given as formulas when enableFormulas (wood elements).
        /// </summary>
        public HorAdditionalElementVM(AdditionalElementCreateData settings, TypesFilter typesFilter, bool enableFormulas,
            ConfigurationType configurationType, TotalFrame frame)
        {
            Settings = settings;
        }

        public AdditionalElementCreateData Settings { get; }

        /// <summary>
        /// Why the page is shown: for a new element or to change one.
        /// </summary>
        public FormShowReason showReason;
    }
}
