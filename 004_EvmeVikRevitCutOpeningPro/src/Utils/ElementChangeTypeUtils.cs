/*
 * Maps each ElementChangeType to what the user interface shows for it: a localized caption, a
 * plain text color, a tree-node style or a grid-group color. It also answers yes/no questions
 * about a state: whether it counts as a change, and whether undo is offered for it. Every method
 * is static and keeps no state, so they can be called in any order. The damper caption method
 * passes states it doesn't handle to GetName. GetName in turn falls back to the enum member's
 * name.
 */
namespace EvmeVik.Revit.CutOpeningPro.Utils
{
    #region Using

    using EvmeVik.Revit.CutOpeningPro.Enums;
    using EvmeVik.Revit.Extentions;
    using EvmeVik.Revit.Extentions.Common.Controls.Modify3;

    using System.Collections.Generic;
    using System.Drawing;

    #endregion

    public static class ElementChangeTypeUtils
    {
        #region Public Methods


        /// <summary>
        /// Returns the localized caption for a single state. None gets the "created" caption rather
        /// than an empty one, and NotFound and NotFoundInReadFile share one caption. States with no
        /// case here, such as Deleted, INVALID or Reinserted, leave the switch and reach the
        /// ToString fallback below.
        /// </summary>
        public static string GetName(ElementChangeType changeType)
        {
            switch (changeType)
            {
                case ElementChangeType.None:
                    return Ac.Mui.Localization.GetString("globalCaptionCreated");
                case ElementChangeType.Delete:
                    return Ac.Mui.Localization.GetString("globalCaptionDelete");
                case ElementChangeType.Add:
                    return Ac.Mui.Localization.GetString("globalCaptionCreateNew");
                case ElementChangeType.ChangePosition:
                    return Ac.Mui.Localization.GetString("globalCaptionChangePosition");
                case ElementChangeType.ChangeDimension:
                    return Ac.Mui.Localization.GetString("globalCaptionChangeDimension");
                case ElementChangeType.ChangeDepth:
                    return Ac.Mui.Localization.GetString("globalCaptionChangeDepth");
                case ElementChangeType.ChangeElevation:
                    return Ac.Mui.Localization.GetString("globalCaptionChangeElevation");
                case ElementChangeType.NotFound:
                case ElementChangeType.NotFoundInReadFile:
                    return Ac.Mui.Localization.GetString("globalCaptionNotFoundInXml");
                case ElementChangeType.ChangeForm:
                    return Ac.Mui.Localization.GetString("globalCaptionChangeShape");
                case ElementChangeType.ChangeHost:
                    return Ac.Mui.Localization.GetString("globalCaptionChangeHost");
                case ElementChangeType.ChangeCutOffset:
                    return Ac.Mui.Localization.GetString("globalCaptionChangeCutOffset");
                case ElementChangeType.ChangeInsulationThickness:
                    return Ac.Mui.Localization.GetString("globalCaptionChangeInsulThick");
                case ElementChangeType.Unjoin:
                    return Ac.Mui.Localization.GetString("globalCaptionUnjoin");
                case ElementChangeType.DeletedLinkedWindow:
                    return Ac.Mui.Localization.GetString("globalCaptionLinkedWindowDeleted");
                case ElementChangeType.DeletedLinkedFileInstance:
                    return Ac.Mui.Localization.GetString("globalCaptionLinkedFileInstanceNotFound");
                case ElementChangeType.ChangePositionSize:
                    return Ac.Mui.Localization.GetString("globalCaptionChangePositionAndSize");
                case ElementChangeType.ChangePositionType:
                    return Ac.Mui.Localization.GetString("globalCaptionChangePositionAndType");
                case ElementChangeType.CuttingElementChangedPosition:
                    return Ac.Mui.Localization.GetString("globalCaptionCuttingElementChangedPosition");
                case ElementChangeType.CuttingElementChangedDimensions:
                    return Ac.Mui.Localization.GetString("globalCaptionCuttingElementChangedDimensions");
                case ElementChangeType.ChangedOpeningType:
                    return Ac.Mui.Localization.GetString("globalCaptionChangedOpeningSymbol");
                case ElementChangeType.ChangedSystemType:
                    return Ac.Mui.Localization.GetString("globalCaptionChangedSystemType");
                case ElementChangeType.ChangedSystemName:
                    return Ac.Mui.Localization.GetString("globalCaptionChangedSystemName");
                case ElementChangeType.ChangedSystemClassification:
                    return Ac.Mui.Localization.GetString("globalCaptionChangedSystemClassification");
                case ElementChangeType.ChangedServiceType:
                    return Ac.Mui.Localization.GetString("globalCaptionChangedServiceType");
                case ElementChangeType.CuttingElementNotFound:
                    return Ac.Mui.Localization.GetString("globalCaptionCuttingElementNotFound");
                case ElementChangeType.IdentityDataParameterValue:
                    return Ac.Mui.Localization.GetString("globalCaptionIdentityDataParameterValue");
                case ElementChangeType.NotFoundStructuralHost:
                    return Ac.Mui.Localization.GetString("globalCaptionNotFoundHost");
            }

            // Fallback for unlisted states, so a member added to the enum without a case here
            // shows as its identifier; for example, ChangedConnectedElements passed directly
            // yields the text "ChangedConnectedElements".
            return changeType.ToString();
        }
        /// <summary>
        /// Damper caption variant: it gives Add and None damper-specific captions and covers
        /// damper-only states that GetName lacks, such as connected elements, type, Deleted and
        /// NotConnected. Every other state goes to GetName, so ChangePosition still gets the
        /// general position caption.
        /// </summary>
        public static string GetNameForDamper(ElementChangeType changeType)
        {
            switch (changeType)
            {
                case ElementChangeType.Add:
                    return Ac.Mui.Localization.GetString("globalCaptionCreateNewDamper");
                case ElementChangeType.None:
                    return Ac.Mui.Localization.GetString("globalCaptionCreatedDamper");
                case ElementChangeType.ChangedConnectedElements:
                    return Ac.Mui.Localization.GetString("globalCaptionChangedConnectedMEPCurves", "Changed MEP curves");
                case ElementChangeType.NotFoundStructuralHost:
                    return Ac.Mui.Localization.GetString("globalCaptionNotFoundHost");
                case ElementChangeType.INVALID:
                    return Ac.Mui.Localization.GetString("globalCaptionInvalid");
                case ElementChangeType.ChangedType:
                    return Ac.Mui.Localization.GetString("globalCaptionChangedType");
                case ElementChangeType.Deleted:
                    return Ac.Mui.Localization.GetString("globalCaptionDeleted");
                case ElementChangeType.NotConnected:
                    return Ac.Mui.Localization.GetString("globalCaptionNotConnected");
                case ElementChangeType.InvalidChangeType:
                    return Ac.Mui.Localization.GetString("globalCaptionInvalidChangeType");
                default:
                    return GetName(changeType);
            }
        }
        /// <summary>
        /// Builds one caption for a damper with several changes at once: the globalCaptionChange
        /// text followed by comma-separated parts for position, type and size. An empty list yields
        /// the created-damper caption, because no change means the damper is as created. A null
        /// list throws on Count.
        /// </summary>
        internal static string GetNameForDamper(List<ElementChangeType> changes)
        {
            string result = Ac.Mui.Localization.GetString("globalCaptionChange");
            if (changes.Count > 0)
            {
                // Position is tested before the loop, so its part always comes first wherever it
                // sits in the list; the loop then skips ChangePosition so it is not added twice.
                if (changes.Contains(ElementChangeType.ChangePosition))
                {
                    result += " " + Ac.Mui.Localization.GetString("globalCaptionPosition") + ",";
                }

                // Parts are appended in list order, one per occurrence, so a duplicated
                // ChangedType adds the type text twice. Example: [ChangedType, ChangePosition,
                // ChangeDimension] builds the change text + " position," + " type," + " size,"
                // before the last comma is trimmed.
                foreach (ElementChangeType changeType in changes)
                {
                    switch (changeType)
                    {
                        // ChangePosition was handled above; the combined position states and
                        // Deleted add no text, and any state without a case here is skipped as
                        // well.
                        case ElementChangeType.ChangePosition:
                            break;
                        case ElementChangeType.ChangePositionType:
                            break;
                        case ElementChangeType.ChangePositionSize:
                            break;
                        case ElementChangeType.Deleted:
                            break;
                        case ElementChangeType.ChangedType:
                            result += " " + Ac.Mui.Localization.GetString("globalCaptionType") + ",";
                            break;
                        case ElementChangeType.ChangeDimension:
                            result += " " + Ac.Mui.Localization.GetString("globalCaptionSize") + ",";
                            break;
                        // These error states end the method at once with their own caption and
                        // discard any parts built so far. Only states reached earlier in the list
                        // have been appended, so [ChangedType, INVALID] returns just the invalid
                        // caption.
                        case ElementChangeType.INVALID:
                            return Ac.Mui.Localization.GetString("globalCaptionInvalid");
                        case ElementChangeType.NotConnected:
                            return Ac.Mui.Localization.GetString("globalCaptionNotConnected");
                        case ElementChangeType.InvalidChangeType:
                            return Ac.Mui.Localization.GetString("globalCaptionInvalidChangeType");
                        case ElementChangeType.NotFoundStructuralHost:
                            return Ac.Mui.Localization.GetString("globalCaptionNotFoundHost");

                    }
                }
            }
            else
            {
                return Ac.Mui.Localization.GetString("globalCaptionCreatedDamper");
            }

            // Every appended part ends in a comma, so only the last one is cut. If nothing was
            // appended, for example for a list holding only Deleted, the result is the bare change
            // caption with no comma to remove.
            if (result.EndsWith(","))
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Проверка является ли состояние изменением
        /// </summary>
        /// <param name="changeType"></param>
        /// <returns></returns>
        public static bool IsChangedChangeType(ElementChangeType changeType)
        {
            try
            {
                // A state counts as a change unless it is the enum's zero value, None or NotFound;
                // every member other than these returns true, including Delete and Add.
                if (changeType != default(ElementChangeType) && 
                        changeType != ElementChangeType.None && 
                        changeType != ElementChangeType.NotFound)
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Проверка является ли состояние изменением
        /// </summary>
        /// <param name="changeType"></param>
        /// <returns></returns>
        public static bool IsChangedChangeTypeJoined(ElementChangeType changeType)
        {
            try
            {
                // Same test as IsChangedChangeType with Add also excluded, so a newly added
                // element returns false here but true there.
                if (changeType != default(ElementChangeType) &&
                        changeType != ElementChangeType.None &&
                        changeType != ElementChangeType.NotFound &&
                        changeType != ElementChangeType.Add)
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Plain text color per state. The explicit black cases name states that share the default
        /// branch, so they, and any state not named at all (such as INVALID or ChangedOpeningType),
        /// end up black.
        /// </summary>
        public static Color GetColor(ElementChangeType changeType)
        {
            switch (changeType)
            {
                case ElementChangeType.None:
                    return Color.Black;
                case ElementChangeType.Delete:
                case ElementChangeType.Deleted:
                case ElementChangeType.DeletedLinkedWindow:
                case ElementChangeType.DeletedLinkedFileInstance:
                case ElementChangeType.CuttingElementNotFound:
                    return Color.Red;
                case ElementChangeType.Add:
                    return Color.Green;

                case ElementChangeType.ChangePosition:
                case ElementChangeType.ChangePositionSize:
                case ElementChangeType.Unjoin:
                case ElementChangeType.ChangeElevation:
                    return Color.Orange;

                case ElementChangeType.ChangeDimension:
                case ElementChangeType.ChangedType:
                    return Color.Blue;

                case ElementChangeType.ChangeDepth:
                    return Color.Gray;

                case ElementChangeType.IdentityDataParameterValue:
                    return Color.BlueViolet;
                case ElementChangeType.Reinserted:
                case ElementChangeType.TemporaryUnjoined:
                case ElementChangeType.NotFound:
                case ElementChangeType.ChangeForm:
                case ElementChangeType.ChangeHost:
                case ElementChangeType.ChangeCutOffset:
                case ElementChangeType.ChangeInsulationThickness:
                case ElementChangeType.ChangePositionType:
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Получить стили ноды дерева по состоянию
        /// </summary>
        public static TreeViewNodeStyle GetTreeViewNodeStyle(ElementChangeType changeType)
        {
            // Starts from a fresh style. States with no case here, such as DeletedLinkedWindow,
            // ChangeForm or NotFound, get it back with neither Bold nor TextColor set by this
            // method.
            var style = new TreeViewNodeStyle();

            switch (changeType)
            {
                case ElementChangeType.None:
                    // Only None is made bold; every other state keeps the style's initial Bold
                    // value.
                    style.Bold = true;
                    style.TextColor = Color.Black;
                    break;
                // Unlike GetColor, this puts INVALID, NotConnected, InvalidChangeType and
                // NotFoundStructuralHost in the red group with the deletions, and leaves out the
                // linked-window and linked-file deletions.
                case ElementChangeType.INVALID:
                case ElementChangeType.Delete:
                case ElementChangeType.Deleted:
                case ElementChangeType.NotConnected:
                case ElementChangeType.InvalidChangeType:
                case ElementChangeType.NotFoundStructuralHost:
                case ElementChangeType.CuttingElementNotFound:
                    style.TextColor = Color.Red;
                    break;
                case ElementChangeType.Add:
                    style.TextColor = Color.Green;
                    break;
                                
                case ElementChangeType.ChangePosition:
                case ElementChangeType.Unjoin:
                case ElementChangeType.ChangePositionSize:
                case ElementChangeType.ChangeElevation:
                    style.TextColor = Color.Orange;
                    break;
                                
                case ElementChangeType.ChangeDimension:
                case ElementChangeType.ChangedType:
                // Changes to the cutting element itself are shown blue here, while GetColor
                // returns black for them.
                case ElementChangeType.CuttingElementChangedPosition:
                case ElementChangeType.CuttingElementChangedDimensions:
                    style.TextColor = Color.Blue;
                    break;
                case ElementChangeType.ChangedOpeningType:
                    style.TextColor = Color.Brown;
                    break;
                case ElementChangeType.ChangedSystemType:
                case ElementChangeType.ChangedServiceType:
                case ElementChangeType.ChangedSystemName:
                case ElementChangeType.ChangedSystemClassification:
                    style.TextColor = Color.MediumPurple;
                    break;
                case ElementChangeType.ChangeDepth:
                    style.TextColor = Color.Gray;
                    break;
                case ElementChangeType.IdentityDataParameterValue:
                    style.TextColor = Color.BlueViolet;
                    break;     
            }

            return style;
        }
        /// <summary>
        /// Получить стили DataGridViewGrouping
        /// </summary>
        /// <param name="changeType"></param>
        /// <returns></returns>
        public static Color GetDataGridViewGroupingColor(ElementChangeType changeType)
        {
            // Mixes colors from the shared GlobalColorValues palette with plain Color values.
            // Compared with the tree style, ChangeDepth is grouped with the moves under Changed
            // instead of getting its own gray, and ChangeCutOffset joins the size states.
            switch (changeType)
            {
                case ElementChangeType.None:
                    return GlobalColorValues.ResultColor;

                case ElementChangeType.INVALID:
                case ElementChangeType.Delete:
                case ElementChangeType.Deleted:
                case ElementChangeType.NotConnected:
                case ElementChangeType.InvalidChangeType:
                case ElementChangeType.NotFoundStructuralHost:
                case ElementChangeType.DeletedLinkedWindow:
                case ElementChangeType.DeletedLinkedFileInstance:
                case ElementChangeType.CuttingElementNotFound:
                       return GlobalColorValues.Red;

                case ElementChangeType.Add:
                       return GlobalColorValues.VirtualRowColor;

                case ElementChangeType.ChangeDepth:
                case ElementChangeType.ChangePosition:
                case ElementChangeType.ChangePositionSize:
                case ElementChangeType.ChangeElevation:
                       return GlobalColorValues.Changed;

                case ElementChangeType.ChangeDimension:
                case ElementChangeType.ChangeCutOffset:
                case ElementChangeType.ChangedType:
                case ElementChangeType.CuttingElementChangedPosition:
                case ElementChangeType.CuttingElementChangedDimensions:
                       return GlobalColorValues.SoftBlue;

                case ElementChangeType.ChangedOpeningType:
                       return Color.Brown;
                case ElementChangeType.ChangedSystemType:
                case ElementChangeType.ChangedServiceType:
                case ElementChangeType.ChangedSystemName:
                case ElementChangeType.ChangedSystemClassification:
                       return Color.MediumPurple;

                case ElementChangeType.IdentityDataParameterValue:           
                        return Color.BlueViolet;


                // Any state not listed, for example Unjoin, ChangeForm or ChangeHost, gets the
                // same color as Add.
                default:
                    return GlobalColorValues.VirtualRowColor;
            }
        }

        /// <summary>
        /// Проверить доступен ли возврат на состояние изменения
        /// </summary>
        /// <param name="changeType"></param>
        /// <returns></returns>
        public static bool IsUndoAvailable(ElementChangeType changeType)
        {
            // Undo is offered only for these five states; combined states such as
            // ChangePositionSize or ChangePositionType, as well as depth and elevation changes,
            // return false.
            switch (changeType)
            {
                case ElementChangeType.ChangePosition:
                case ElementChangeType.ChangeDimension:
                case ElementChangeType.ChangeForm:
                case ElementChangeType.ChangeCutOffset:
                case ElementChangeType.ChangedOpeningType:
                    return true;
            }
            return false;
        }
        #endregion
    }
}
