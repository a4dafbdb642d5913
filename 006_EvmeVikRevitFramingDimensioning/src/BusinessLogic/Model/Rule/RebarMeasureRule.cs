/*
 * A measure rule for rebar that adds common view settings and element filters, both created with
 * defaults.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar.Helpper;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class RebarMeasureRule : MeasureRule
    {
        public RebarCommonMeasureSettings RebarCommonSettings { get; set; } = new RebarCommonMeasureSettings();

        public RebarMeasureFilters Filters { get; set; } = new RebarMeasureFilters();

        public RebarMeasureRule()
        {
        }

        public RebarMeasureRule(IEnumerable<Enumerations.ElementViewType> availableViews) : base(availableViews)
        {
        }


        /// <summary>
        /// Keeps the measures whose element passes Filters, applies the view settings to them, and
        /// returns that list. If filtering or applying throws, the exception is swallowed and the
        /// list from before the failing step is returned.
        /// </summary>
        public List<ElementWithFaceMeasure> ApplySettings(IEnumerable<ElementWithFaceMeasure> elements, View v)
        {
            try
            {
                elements = elements.Where(x => Filters.Allowed(x.Element.Instance)).ToList();
                RebarCommonSettings.Apply(v, elements);
            }
            catch
            {
            }

            return elements.ToList();
        }
    }
}
