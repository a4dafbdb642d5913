using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Providers
{
    /// <summary>
    /// The sides a rule's measurement may take: a length runs on the left or the right; other
    /// measurements also by location line or faces, reference lines and planes for family based
    /// rules, and bar centres for reinforcement rules.
    /// </summary>
    public class MeasureSidesProvider : IValueProvider<MeasureRule, MeasureSide[]>
    {
        private readonly bool _length;

        public MeasureSidesProvider(bool length)
        {
            _length = length;
        }

        public MeasureSide[] Provide(MeasureRule rule)
        {
            var sides = new[] { MeasureSide.Left, MeasureSide.Right }.ToList();
            if (_length)
                return sides.ToArray();
            sides.AddRange(new[] { MeasureSide.LocationLine, MeasureSide.SolidFaceSide, MeasureSide.OpenFaceSide });
            if (rule.IsFamilyInstaceBasedCategory())
                sides.AddRange(new[]
                {
                    MeasureSide.ReferenceLines, MeasureSide.MostOutsideReferencePlanes, MeasureSide.CenterReferencePlanes,
                    MeasureSide.LeftReferencePlane, MeasureSide.RightReferencePlane, MeasureSide.BottomReferencePlane,
                    MeasureSide.TopReferencePlane, MeasureSide.SdimReferencePlane
                });
            if (rule is RebarMeasureRule)
                sides.Add(MeasureSide.RebarCenter);
            return sides.ToArray();
        }
    }
}
