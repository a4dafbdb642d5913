namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// What a custom join is set up for: its wall connection and the member it makes (a ridge, a
    /// bottom trimmer between joined openings, a stud or a nogging); the placement choices its
    /// members offer follow from it.
    /// </summary>
    public class CustomJoinTypeIdentity
    {
        private readonly bool _isRidge;
        private readonly bool _isJoinedBottomTrimmer;
        private readonly bool _isWindowWindow;
        private readonly bool _isStud;
        private readonly bool _isNogging;

        public CustomJoinTypeIdentity(CustomJoinConnectionType connectionType, bool isRidge = false, bool isJoinedBottomTrimmer = false, bool isWindowWindow = false, bool isStud = false, bool isNogging = false)
        {
            ConnectionType = connectionType;
            _isRidge = isRidge;
            _isJoinedBottomTrimmer = isJoinedBottomTrimmer;
            _isWindowWindow = isWindowWindow;
            _isStud = isStud;
            _isNogging = isNogging;
        }

        public CustomJoinConnectionType ConnectionType { get; }

        public bool IsRidge()
        {
            return _isRidge;
        }

        public bool IsNogging()
        {
            return _isNogging;
        }

        public bool DrawLikeStud()
        {
            return _isStud;
        }

        /// <summary>
        /// The bottom trimmer between two joined windows.
        /// </summary>
        public bool IsJoinedBottomTrimmerWindowWindow()
        {
            return _isJoinedBottomTrimmer && _isWindowWindow;
        }

        /// <summary>
        /// A ridge or a joined openings' bottom trimmer: its members go to one of two sides set
        /// beforehand.
        /// </summary>
        public bool IsRidgeLikeWithTwoPredefinedPositions()
        {
            return _isRidge || _isJoinedBottomTrimmer;
        }

        /// <summary>
        /// A T or V join of plain members places them only at the join's standard place.
        /// </summary>
        public bool IsOnlyStandardPositionValid()
        {
            return !IsRidgeLikeWithTwoPredefinedPositions() && !_isStud && !_isNogging &&
                   (ConnectionType == CustomJoinConnectionType.T || ConnectionType == CustomJoinConnectionType.V);
        }

        /// <summary>
        /// With no connected wall (a free end, a ridge, a trimmer, a stud or a nogging) the
        /// placements against a connected wall have nothing to follow.
        /// </summary>
        public bool IsConnectedWallRotatedPositionsHidden()
        {
            return ConnectionType.IsFJoin() || IsRidgeLikeWithTwoPredefinedPositions() || _isStud || _isNogging;
        }
    }
}
