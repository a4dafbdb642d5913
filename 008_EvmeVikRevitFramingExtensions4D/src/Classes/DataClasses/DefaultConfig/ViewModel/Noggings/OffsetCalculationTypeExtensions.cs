/*
 * Tells whether a nogging row's offset is measured vertically rather than along the sloped frame.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    public static class OffsetCalculationTypeExtensions
    {
        /// <summary>
        /// Only when true does RecalculateOffsetByCalculationType divide the offset by sin(slope).
        /// </summary>
        public static bool IsVertical(this OffsetCalculationType type)
        {
            return type == OffsetCalculationType.Vertical;
        }
    }
}
