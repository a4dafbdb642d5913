using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// A measure configuration in the configuration list.
    /// </summary>
    public class MeasureConfigurationWrapper : ModelWrapper<MeasureConfiguration>
    {
        public MeasureConfigurationWrapper(MeasureConfiguration model, bool displayFullTextNoteSetting) : base(model)
        {
            DisplayFullTextNoteSetting = displayFullTextNoteSetting;
        }

        /// <summary>
        /// Whether the rules' text note settings are shown in full.
        /// </summary>
        public bool DisplayFullTextNoteSetting { get; }

        public string Name
        {
            get => Model.Name;
            set
            {
                Model.Name = value;
                OnPropertyChanged();
            }
        }
    }
}
