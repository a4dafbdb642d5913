using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Providers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    public partial class NearestMeasurementDetailsViewModel
    {
        /// <summary>
        /// The sides a dimension line may stand on, and per view and measurement the sides it
        /// may measure.
        /// </summary>
        private void InitializeSourceCollections()
        {
            HorizontalSides = new[] { HorizontalDirection.Left, HorizontalDirection.Right };
            VerticalSides = new[] { VerticalDirection.Bottom, VerticalDirection.Top };
            SearchNearestDirections = (SearchForNearestDirection[])Enum.GetValues(typeof(SearchForNearestDirection));
            MeasureSidesByView = Enum.GetValues(typeof(ElementViewType)).Cast<ElementViewType>().ToDictionary(v => v,
                v => (IDictionary<Enumerators.MeasurementType, IValueProvider<MeasureRule, MeasureSide[]>>)
                    Enum.GetValues(typeof(Enumerators.MeasurementType)).Cast<Enumerators.MeasurementType>().ToDictionary(t => t,
                        t => (IValueProvider<MeasureRule, MeasureSide[]>)new MeasureSidesProvider(t == Enumerators.MeasurementType.Length)));
        }
    }
}
