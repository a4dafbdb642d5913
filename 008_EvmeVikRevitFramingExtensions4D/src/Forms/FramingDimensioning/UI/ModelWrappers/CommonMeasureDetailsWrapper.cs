/*
 * Wraps the settings shared by every view of a rule for binding: the dimension type is written
 * through to the model with a change notice, while grouping and filters are read from the model on
 * each get.
 */
using EvmeVik.Common.Model;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// The settings every view of a rule shares.
    /// </summary>
    public class CommonMeasureDetailsWrapper : ModelWrapper<CommonMeasureDetails>
    {
        public CommonMeasureDetailsWrapper(CommonMeasureDetails model) : base(model)
        {
        }

        public DisplayModel DimensionType
        {
            get => Model.DimensionType;
            set
            {
                // The model is set before PropertyChanged is raised, so a listener that reads
                // DimensionType sees the new value.
                Model.DimensionType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Grouping and filters have no setter and raise no change notice from this wrapper.
        /// </summary>
        public GroupingConfiguration GroupingConfig => Model.GroupingConfig;

        public TypesFilterInstance FilteringConfig => Model.Filters;
    }
}
