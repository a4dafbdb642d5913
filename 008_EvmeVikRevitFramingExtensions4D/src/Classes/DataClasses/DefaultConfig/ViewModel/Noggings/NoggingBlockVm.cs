using Autodesk.Revit.DB;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// Settings page of one nogging block; blocks are told apart in the tree by their number.
    /// </summary>
    public class NoggingBlockVm : IRuleParameterExtendedProvider
    {
        public NoggingBlockVm()
        {
        }

        /// <summary>
        /// The page of a nogging block of the nogging (and its array, when given), or of an
        /// additional element's block.
        /// </summary>
        public NoggingBlockVm(NoggingInfoVM nogging, NoggingArray array, NoggingBlock block, bool extendEndsEnabled, StudType studsType,
            ConfigurationType configurationType, bool makeHorizontalCutsEnabled, TypesFilter typesFilter, Document doc,
            TypeOfNogging typeOfNogging, IEventAggregator eventAggregator, HorAdditionalElementVM _AdditionalElement = null)
        {
            Block = block;
            StudsType = studsType;
            AdditionalElement = _AdditionalElement;
        }

        public NoggingBlock Block { get; }

        /// <summary>
        /// The additional element whose block this is; null for a nogging's block.
        /// </summary>
        public HorAdditionalElementVM AdditionalElement { get; }

        public string TAG { get; set; }

        public string DisplayName { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        /// <summary>
        /// Zero-based position of the block.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Suffix for the caption: a space and the block number (index + 1).
        /// </summary>
        public string GetIndexString()
        {
            return " " + (Index + 1);
        }
    }
}
