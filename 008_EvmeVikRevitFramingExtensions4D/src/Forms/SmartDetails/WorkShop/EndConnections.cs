/*
 * Lists end-connection kinds by short code, each with a Localized key and caption; Free is 0 and
 * is the default, yet its caption reads Always.
 */
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    public enum EndConnections
    {
        [Localized("globalCaptionAlways", "Always")]
        Free,
        [Localized("globalCaptionLBInnerCorner", "LBI Connection")]
        LBI,
        [Localized("globalCaptionLInnerCorner", "LI Connection")]
        LI,
        [Localized("globalCaptionLBOutterCorner", "LBO Connection")]
        LBO,
        [Localized("globalCaptionLOutterCorner", "LO Connection")]
        LO,
        [Localized("globalCaptionTConnection", "T Connection")]
        T,
        /// <summary>
        /// The key globalCaptionTButtConnection is also used by
        /// ConnectionDirection.TButtConnection, where the second argument reads T Butt Connection
        /// rather than TB Connection.
        /// </summary>
        [Localized("globalCaptionTButtConnection", "TB Connection")]
        TB,
        [Localized("globalCaptionVConnectionTree", "V Connection")]
        V
    }
}
