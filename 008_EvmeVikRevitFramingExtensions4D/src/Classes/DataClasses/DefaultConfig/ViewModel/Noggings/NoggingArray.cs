using System;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// One array of noggings: where its offset is measured from and at which face of the layer.
    /// </summary>
    public class NoggingArray
    {
        public ArrayFromTopBottom ArrayDirection { get; set; } = ArrayFromTopBottom.FromBottom;

        public OffsetMeasurementLevel OffsetMeasurementLevel { get; set; } = OffsetMeasurementLevel.Center;

        /// <summary>
        /// On a sloped frame the faces of a layer of width w lie w/2 * tan(slope) up or down the
        /// frame from its centre (the external face up): the shift from the centre to the face
        /// the offset is measured at. Zero at the centre or with no slope.
        /// </summary>
        public double GetOffsetLevelDelta(double layerWidth, double slope, OffsetMeasurementLevel level, ExternalInternalType noggingSide)
        {
            if (level == OffsetMeasurementLevel.Center)
                return 0;

            var onExternalFace = (noggingSide == ExternalInternalType.External) == (level == OffsetMeasurementLevel.NoggingSide);
            var delta = layerWidth / 2.0 * Math.Tan(slope);
            return onExternalFace ? delta : -delta;
        }
    }
}
