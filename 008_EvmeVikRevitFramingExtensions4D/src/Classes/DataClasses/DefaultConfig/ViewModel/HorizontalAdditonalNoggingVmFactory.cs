/*
 * Builds a nogging block view model for horizontal additional noggings. It first wraps the
 * creation settings in a horizontal additional-element view model, then hands that model, the
 * block settings and the frame's configuration type to a new NoggingBlockVm.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.AdditionalElements.Data;
using EvmeVik.Revit.FramingExtensions4D.Classes.Data.AdditionalElements;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using Autodesk.Revit.DB;

using Prism.Events;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    /// <summary>
    /// Фабрика для создания горизонтальной обрешетки
    /// </summary>
    public static class HorizontalAdditonalNoggingVmFactory
    {
        /// <summary>
        /// The caller supplies whether extending ends is enabled, while horizontal cuts are always
        /// switched off here.
        /// </summary>
        public static NoggingBlockVm CreateStandard(AdditionalElementCreateData settings,TotalFrame frame,TypesFilter typesFilter, bool extendEndsEnabled, Document doc,FormShowReason formShowReason, IEventAggregator eventAggregator)
        {
        bool makeHorizontalCutsEnabled = false;

            // The formula option comes from the frame's tool settings, and the frame itself is
            // passed along too.
            HorAdditionalElementVM horAdditionalElementVM = new(settings, typesFilter
                , frame.CommonWallFrameInfo.ToolsSettings.EnableFormulasForWoodElements, frame.GetConfigurationType(),frame);
            // The show reason is set after construction, so the constructor cannot see it.
            horAdditionalElementVM.showReason = formShowReason;

        // The stud type and nogging type are fixed, and the element view model is passed by name
        // as the last argument.
        NoggingBlockVm result = 
            
            new(null, null
                , settings.NoggingSettings.Block
                , extendEndsEnabled
                , StudType.HorizontalOrFalseStator
                , frame.GetConfigurationType()
                , makeHorizontalCutsEnabled
                , typesFilter, doc
                , TypeOfNogging.HorizontalAdditionalNoggingBlock
                , eventAggregator
                , _AdditionalElement: horAdditionalElementVM);

        return result;
        }
    }
}
