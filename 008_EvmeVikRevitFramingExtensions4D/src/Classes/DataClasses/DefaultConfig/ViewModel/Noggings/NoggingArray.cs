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
        /// The row's distance from the member it is measured from.
        /// </summary>
        public double Offset { get; set; }

        public OffsetCalculationType OffsetCalculationType { get; set; } = OffsetCalculationType.InFramePlane;

        /// <summary>
        /// The offset along the frame: a vertical offset on a frame sloped by slope lies
        /// offset / sin(slope) along it. An offset along the frame, or a frame with no slope,
        /// keeps it.
        /// </summary>
        public double RecalculateOffsetByCalculationType(double offset, double slope)
        {
            if (!OffsetCalculationType.IsVertical() || Math.Abs(Math.Sin(slope)) < 1e-9)
                return offset;
            return offset / Math.Sin(slope);
        }

        /// <summary>
        /// A block dim deep standing plumb on a frame sloped by slope takes dim / cos(slope) of
        /// the frame; its centre moves half the difference.
        /// </summary>
        public double GetAdditionalOffsetBySlope(double slope, double dim)
        {
            return dim / 2.0 * (1 / Math.Cos(slope) - 1);
        }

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
