using Autodesk.Revit.DB.Structure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// Measure creation rule. Taging start/end point at element with a rule
    /// </summary>
    public interface IRuleTaggingMeasure
    {
        /// <summary>
        /// Measure category
        /// </summary>
        int Category { get; set; }

        /// <summary>
        /// Id for measure group that contain one
        /// </summary>
        int GroupId { get; set; }

        /// <summary>
        /// Is rule created on specific point. 
        /// If true means dimension faces are created on that point, 
        /// because dimension based on point must point at faces
        /// </summary>
        bool IsPointBased { get; set; }

        /// <summary>
        /// Returns if rule is based on point and faces that point outside
        /// </summary>
        /// <returns>True if rule is based on point and faces that point outside</returns>
        bool IsPointFaceBasedRule();

        /// <summary>
        /// Returns true if rule creates dimesion for point and details for that point
        /// </summary>
        /// <returns>True if rule creates dimesion for point and details for that point</returns>
        bool IsPointBaseDetails();

        /// <summary>
        /// Count of Measures of details
        /// </summary>
        int DetailsCount { get; }
    }
}
