/*
 * Makes the settings block view model for one plate kind by passing each argument unchanged to the
 * PlateBlockVm constructor, so callers get the same object as from calling that constructor
 * directly with the same arguments.
 */
using Autodesk.Revit.DB;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.ViewModel
{
    public static class PlateBlockVmFactory
    {
        public static PlateBlockVm Create(StudType plateType, PlateSettings settings, Document doc, TypesFilter typesFilter, bool extendEndsEnabled, bool newFormulasEnabled, IEventAggregator eventAggregator)
        {
            return new PlateBlockVm(plateType, settings, doc, typesFilter, extendEndsEnabled, newFormulasEnabled, eventAggregator);
        }
    }
}
