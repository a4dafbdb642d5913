/*
 * Holds rule names as compile-time string constants. Several of them equal the RuleName literals
 * that the rule constructors assign, such as "PointEndFaces" and "LineTopBottomBased".
 */
namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    public class SDRuleConstants
    {
        #region Правила

        /// <summary>
        /// The rule constructors write their names as separate literals, so editing a value here
        /// leaves those literals unchanged.
        /// </summary>
        public const string RN_LineVerticalSideFaces = "LineVerticalSideFaces";
        public const string RN_PointBased = "PointBased";
        public const string RN_PointEndFaces = "PointEndFaces";
        public const string RN_PointSideFaces = "PointSideFaces";
        public const string RN_LineTopBottomBased = "LineTopBottomBased";
        public const string RN_LineTopBottomBasedCopy = "LineTopBottomBasedCopy";
        public const string RN_LineSideFaces = "LineSideFaces";
        public const string RN_LineEndFaces = "LineEndFaces";
        #endregion
    }
}
