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
        public HorAdditionalElementVM(AdditionalElementCreateData settings, TypesFilter typesFilter, bool enableFormulas,
            ConfigurationType configurationType, TotalFrame frame)
        {
            Settings = settings;
            TypesFilter = typesFilter;
            EnableFormulas = enableFormulas;
            ConfigurationType = configurationType;
            Frame = frame;
        }

        public AdditionalElementCreateData Settings { get; }

        public TypesFilter TypesFilter { get; }

        /// <summary>
        /// Values may be given as formulas (wood elements only).
        /// </summary>
        public bool EnableFormulas { get; }

        public ConfigurationType ConfigurationType { get; }

        public TotalFrame Frame { get; }

        /// <summary>
        /// Why the page is shown: for a new element or to change one.
        /// </summary>
        public FormShowReason showReason;
    }
}
