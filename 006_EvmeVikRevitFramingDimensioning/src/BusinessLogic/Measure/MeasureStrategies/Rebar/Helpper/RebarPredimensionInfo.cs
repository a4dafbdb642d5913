using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar.Helpper
{
    /// <summary>
    /// A rebar element (a bar, a bar of a reinforcement system, a container or one item of it)
    /// readied in a view before it is dimensioned.
    /// </summary>
    public class RebarPredimensionInfo
    {
        private readonly Element _element;

        public RebarPredimensionInfo(Autodesk.Revit.DB.Structure.Rebar rebar, View view, bool isWithNestedElements)
        {
            _element = rebar;
        }

        public RebarPredimensionInfo(RebarInSystem rebarInSystem, View view, bool isWithNestedElements)
        {
            _element = rebarInSystem;
        }

        public RebarPredimensionInfo(RebarContainer rebarContainer)
        {
            _element = rebarContainer;
        }

        /// <summary>
        /// An item has no element of its own: settings go to its container.
        /// </summary>
        public RebarPredimensionInfo(RebarContainer rebarContainer, RebarContainerItem item, View view, bool isWithNestedElements)
        {
            _element = rebarContainer;
        }

        /// <summary>
        /// Hides the element in the view when the settings ask for it.
        /// </summary>
        public void ApplySettings(RebarCommonMeasureSettings settings, View view)
        {
            if (settings.HideInView)
                view.HideElements(new List<ElementId> { _element.Id });
        }

        /// <summary>
        /// Whether the bar belongs to an area or a path reinforcement.
        /// </summary>
        public static RebarSystemType GetRebarSystemType(RebarInSystem rebarInSystem)
        {
            Element system = rebarInSystem.Document.GetElement(rebarInSystem.SystemId);
            if (system is AreaReinforcement)
                return RebarSystemType.RebarInSystemArea;
            if (system is PathReinforcement)
                return RebarSystemType.RebarInSystemPath;
            return RebarSystemType.Rebar;
        }
    }
}
