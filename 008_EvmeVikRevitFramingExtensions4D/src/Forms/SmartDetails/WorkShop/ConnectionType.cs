/*
 * Lists the connection types offered in the workshop forms, each tagged with a LocalizationKey key
 * and an English caption; the lowercase none member is 0 and is therefore the default value.
 */
using EvmeVik.Revit.WPFStyles.Attributes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum ConnectionType
    {
        [LocalizationKey("cNone", "--None--")]
        none,

        /// <summary>
        /// Vertical members carry Top &amp; Bottom captions and Horizontal members carry Left &amp;
        /// Right captions; this plain pair is captioned Virtual Intersection, while the
        /// NoIntersection pair below carries the bare captions.
        /// </summary>
        [LocalizationKey("labelTopBottomVirtualIntersection", "Top & Bottom Virtual Intersection")]
        Vertical,

        [LocalizationKey("labelLeftRightVirtualIntersection", "Left & Right Virtual Intersection")]
        Horizontal,

        [LocalizationKey("labelTopBottom", "Top & Bottom")]
        VerticalNoIntersection,

        [LocalizationKey("labelLeftRight", "Left & Right")]
        HorizontalNoIntersection,

        [LocalizationKey("labelTopBottomOwnNestedConnections", "T & B Own Nested Connections")]
        VerticalOwnNestedConnections,

        [LocalizationKey("labelLeftRightOwnNestedConnections", "L & R Own Nested Connections")]
        HorizontalOwnNestedConnections,

        [LocalizationKey("labelTopBottomConnections", "T & B Connections")]
        VerticalConnections,

        [LocalizationKey("labelLeftRightConnections", "L & R Connections")]
        HorizontalConnections,

        [LocalizationKey("labelFloorPerimeter", "Floor Perimeter")]
        FloorPerimeter,

        [LocalizationKey("labelWallJoins", "Wall Joins")]
        WallJoins,

        [LocalizationKey("labelPartJoins", "Part Joins")]
        PartJoins,

        [LocalizationKey("labelStructuralFramingJoins", "Structural Framing Joins")]
        StrFramingJoins,

        [LocalizationKey("labelColumnAndFramingJoins", "Column & Framing Joins")]
        StrColumnToStrFramingJoins,

        [LocalizationKey("labelTopAndBottomElementFaces", "Top & Bottom Element Faces")]
        TopAndBottomFaces,

        [LocalizationKey("labelStartAndEndConnections", "Start & End Connections")]
        StartEndConnections,

        [LocalizationKey("labelVerticalParallelElementBelowAbove", "T & B Parallel")]
        VerticalParallelElementBelowAbove,

        /// <summary>
        /// HorizontalRealIntersection has no Vertical counterpart, and
        /// VerticalParallelElementBelowAbove just above it has no Horizontal one.
        /// </summary>
        [LocalizationKey("labelHorizontalRealIntersection", "Left & Right Real Intersection")]
        HorizontalRealIntersection,
    }
}
