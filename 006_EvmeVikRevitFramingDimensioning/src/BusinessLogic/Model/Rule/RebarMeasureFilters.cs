/*
 * Decides which rebar elements a rebar rule measures, from flags for reinforcement kinds and rebar
 * styles. Allowed combines a style check with a kind check, and Apply lazily yields only the
 * allowed elements.
 */
using System.Collections.Generic;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies.Rebar.Helpper;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Category = Autodesk.Revit.DB.Category;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class RebarMeasureFilters
    {
        /// <summary>
        /// Целесоообразно включить только для тестирования
        /// </summary>
        public bool All { get; set; }
        public bool AreaReinforcement { get; set; }
        public bool PathReinforcement { get; set; }
        public bool SingleBars { get; set; }
        public bool RebarSets { get; set; }
        public bool FabricSheet { get; set; }
        public bool StyleStandard { get; set; }
        public bool StyleStirrupTie { get; set; }

        public RebarMeasureFilters()
        {
        }


        public IEnumerable<Element> Apply(IEnumerable<Element> elements)
        {
            foreach (var element in elements)
            {
                if (Allowed(element))
                    yield return element;
            }
        }

        /// <summary>
        /// All skips the kind checks but keeps the style check. A RebarInSystem passes only through
        /// the area or path flag that matches its system type and never reaches the later checks. A
        /// FabricSheet passes on its own flag, without the style check. Anything else passes
        /// through SingleBars or RebarSets with the style check, and otherwise returns false.
        /// </summary>
        public bool Allowed(Element element)
        {
            var passStyle = StyleFilterAllows(element);
            if (All)
                return passStyle;

            if (element is RebarInSystem rebarinsys)
            {
                RebarSystemType t = RebarPredimensionInfo.GetRebarSystemType(rebarinsys);
                if (t == RebarSystemType.RebarInSystemArea && AreaReinforcement)
                    return passStyle;
                if (t == RebarSystemType.RebarInSystemPath && PathReinforcement)
                    return passStyle;
                return false;
            }

            if (FabricSheet && element is Autodesk.Revit.DB.Structure.FabricSheet)
                return true;
            if (SingleBars && element.IsSingleBar())
                return passStyle;
            if (RebarSets && element.IsRebarSet())
                return passStyle;

            return false;
        }

        /// <summary>
        /// Each style flag that is set requires that exact style. With both set, no shape passes,
        /// since a shape has one style. With neither set, every element passes, including ones
        /// without a shape.
        /// </summary>
        public bool StyleFilterAllows(Element element)
        {
            RebarShape shape = RebarUtils.GetShape(element);

            if (StyleStandard)
            {
                if (shape == null || shape.RebarStyle != RebarStyle.Standard)
                    return false;
            }

            if (StyleStirrupTie)
            {
                if (shape == null || shape.RebarStyle != RebarStyle.StirrupTie)
                    return false;
            }

            return true;
        }
    }
}
