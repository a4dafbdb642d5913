namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update
{
    /// <summary>
    /// Holds the segment counts on each side of a split frame and decides whether an adjustment
    /// targets an end segment, which has exactly one segment on one side only.
    /// </summary>
    public class LeftRightManager
    {
        private int _leftSegmentsCount;
        private int _rightSegmentsCount;

        public LeftRightManager(int leftSegmentsCount, int rightSegmentsCount)
        {
            _leftSegmentsCount = leftSegmentsCount;
            _rightSegmentsCount = rightSegmentsCount;
        }

        /// <summary>
        /// Проверяет, является ли корректировка применяемой для верхнего
        /// или нижнего сегментов, так как если рамка была разделена
        /// на сегменты, то у крайних будет только один сегмент.
        /// </summary>
        public bool IsTopOrBottomSegmentSingleOne()
        {
            try
            {
                // Exactly one side must hold one segment and the other none; (1,1), (2,0) or
                // negative counts all give false.
                if (_leftSegmentsCount == 1 && _rightSegmentsCount == 0)
                {
                    return true;
                }
                if (_leftSegmentsCount == 0 && _rightSegmentsCount == 1)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
