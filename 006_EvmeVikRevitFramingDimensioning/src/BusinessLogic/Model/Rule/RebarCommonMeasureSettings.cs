/*
 * Holds view settings for rebar (solid, unobscured, hidden, presentation mode) and applies them to
 * the rebar among the given elements. Apply collects each Rebar, RebarInSystem and RebarContainer
 * whose category is visible in the view. It wraps each one in a RebarPredimensionInfo and calls
 * ApplySettings on it with this object and the view.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar.Helpper;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class RebarCommonMeasureSettings
    {
        public bool SetSolidInView { get; set; } = true;
        public RebarPresentationMode PresentationMode;
        public bool SetUnobscuredInView { get; set; } = true;

        public RebarCommonMeasureSettings()
        {
        }

        public bool HideInView { get; set; }

        public void Apply(View view, IEnumerable<Element> elements)
        {
            CollectElements(view, elements).ForEachExt(r => r.ApplySettings(this, view));
        }
        /// <summary>
        /// Overload for measures, which uses each measure's element instance.
        /// </summary>
        public void Apply(View view, IEnumerable<ElementWithFaceMeasure> elements)
        {
            CollectElements(view, elements.Select(x=>x.Element.Instance)).ForEachExt(r => r.ApplySettings(this, view));
        }

        private static List<RebarPredimensionInfo> CollectElements(View view, IEnumerable<Element> elements)
        {
            // An element with a null category counts as not visible and is skipped.
            IEnumerable<Rebar> rebars = elements.Where(x => x is Rebar && x.Category?.get_Visible(view) == true).Cast<Rebar>();
            IEnumerable<RebarInSystem> rebarSystems =
                elements.Where(x => x is RebarInSystem && x.Category?.get_Visible(view) == true).Cast<RebarInSystem>();
            IEnumerable<RebarContainer> rebarContainers = elements
                .Where(x => x is RebarContainer && x.Category?.get_Visible(view) == true).Cast<RebarContainer>();

            // Stays false here, so every info is built without nested elements.
            bool isWithNestedElements = false;

            List<RebarPredimensionInfo> forPredimensions = new List<RebarPredimensionInfo>();

            // Entries come in order: rebars, then rebars in systems, then containers.
            foreach (Rebar rebar in rebars)
            {
                forPredimensions.Add(new RebarPredimensionInfo(rebar, view, isWithNestedElements));
            }

            foreach (RebarInSystem rebarSystem in rebarSystems)
            {
                forPredimensions.Add(new RebarPredimensionInfo(rebarSystem, view, isWithNestedElements));
            }

            foreach (var rebarContainer in rebarContainers)
            {
                // A container adds one entry for itself and one per item, so a container with
                // three items yields four entries.
                forPredimensions.Add(new RebarPredimensionInfo(rebarContainer));
                foreach (RebarContainerItem item in rebarContainer)
                {
                    forPredimensions.Add(new RebarPredimensionInfo(rebarContainer, item, view, isWithNestedElements));
                }
            }

            return forPredimensions;
        }
    }
}
