namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    public static class Enumerators
    {
        /// <summary>
        /// Which of a view's measurements a details wrapper stands for.
        /// </summary>
        public enum MeasurementType
        {
            Horizontal,
            Vertical,
            Length
        }
    }
}
