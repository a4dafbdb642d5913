/*
 * Filters and relabels the position choices offered for a custom framing join item according to
 * its join type. Convert takes the full EnumerationMember array from values[0] and a
 * CustomJoinTypeIdentity from values[1], copies the array to a list and passes it to
 * GetValidXPositionTypes. That method picks a branch from the identity, drops positions through
 * RemoveValues and rewrites descriptions through one of the Translate methods. Any exception in
 * Convert falls back to the unfiltered array, and ConvertBack is not supported, so the binding
 * only runs from source to target.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.View.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Markup;
    using static EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions.MultilangEnumerationExtension;
    using Classes.Joins.CustomFramingJoins.Model;
    using Classes.Joins.CustomFramingJoins.View.Converters;
    using FramingJoins.JoinTypes;

    public class PositionByJoinTypeBindingConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var joinTypeIdentity = (CustomJoinTypeIdentity)values[1];
                // ToList makes a new list, so removals leave the source array intact, but the
                // members are the same objects, so the Translate methods also change the
                // Description of members held by values[0].
                var allPositionTypes = (values[0] as EnumerationMember[]).ToList();


                return GetValidXPositionTypes(joinTypeIdentity, allPositionTypes).ToArray();
            }
            catch
            {
            }

            // Reached after any exception above, such as a wrong type in either slot; the full
            // array is returned unchanged.
            return values[0];
        }

        /// <summary>
        /// Branches are checked in order and the first match wins: only-standard identities go to
        /// CustomJoinAvailableItemPositions, ridge-like ones and stud or nogging ones get their own
        /// removals and labels, and everything else is filtered by the wall join type alone. The
        /// list passed in is modified and returned.
        /// </summary>
        public static List<EnumerationMember> GetValidXPositionTypes(CustomJoinTypeIdentity identity, List<EnumerationMember> allPositionTypes)
        {
            var wallJoinType = identity.ConnectionType;

            if (identity.IsOnlyStandardPositionValid())
            {
                return CustomJoinAvailableItemPositions.GetValid(allPositionTypes, identity);
            }

            if (identity.IsRidgeLikeWithTwoPredefinedPositions())
            {
                RemoveValues(allPositionTypes, new List<JoinItemPossition>()
                                               {
                                                JoinItemPossition.Standart,
                                                JoinItemPossition.Center,
                                                JoinItemPossition.CenterSide1,
                                                JoinItemPossition.CenterSide2,
                                                JoinItemPossition.ExternalSide2,
                                                JoinItemPossition.InternalSide2,
                                                JoinItemPossition.ConnectedLayerOppositeSideCenter
                                                });

                // Labels are chosen after removal, with ridges, window-window bottom trimmers and
                // other bottom trimmers each getting their own wording for the same remaining
                // positions. For example, [Standart, Center, InternalSide1, ExternalSide1] has
                // already become [InternalSide1, ExternalSide1] here.
                if (identity.IsRidge())
                {
                    TranslateToRidgeSpecificTerms(allPositionTypes);
                }
                else if (identity.IsJoinedBottomTrimmerWindowWindow())
                {
                    TranslateToJoinedOpeningBottomTrimmerWindowWindowSpecificTerms(allPositionTypes);
                }
                else
                {
                    TranslateToJoinedOpeningBottomTrimmerSpecificTerms(allPositionTypes);
                }

                return allPositionTypes;
            }
            else if (identity.DrawLikeStud() || identity.IsNogging())
            {
                RemoveValues(allPositionTypes, new List<JoinItemPossition>()
                                               {
                                                JoinItemPossition.CenterSide1,
                                                JoinItemPossition.CenterSide2,
                                                JoinItemPossition.InternalSide1,
                                                JoinItemPossition.InternalSide2,
                                                JoinItemPossition.ConnectedLayerOppositeSideCenter
                                                });
                TranslateToStudSpecificTerms(allPositionTypes);
                // A nogging not drawn like a stud gets nogging wording written over the stud
                // wording just applied; a nogging drawn like a stud keeps the stud wording.
                if (identity.IsNogging() && !identity.DrawLikeStud())
                {
                    TranslateToNoggingSpecificTerms(allPositionTypes);
                }

                return allPositionTypes;
            }

            if (wallJoinType.IsFJoin())
            {
                var removeItems = new List<JoinItemPossition>()
                                  {
                                  JoinItemPossition.Center,
                                  JoinItemPossition.CenterSide1,
                                  JoinItemPossition.CenterSide2,
                                  JoinItemPossition.ExternalSide1,
                                  JoinItemPossition.ExternalSide2,
                                  JoinItemPossition.InternalSide2,
                                  JoinItemPossition.ConnectedLayerOppositeSideCenter
                                  };
                // Only reached for F joins, so a free L join keeps
                // ConnectedLayerOppositeSideCenter while the other six positions are still
                // removed.
                if (wallJoinType.IsFreeLJoin())
                {
                    removeItems.Remove(JoinItemPossition.ConnectedLayerOppositeSideCenter);
                }

                RemoveValues(allPositionTypes, removeItems);
            }
            else if (wallJoinType.IsLJoin())
            {
                // Example: [Center, ExternalSide1, InternalSide1] becomes [Center, InternalSide1].
                var removeItems = new List<JoinItemPossition>()
                                  {
                                  JoinItemPossition.ExternalSide1,
                                  JoinItemPossition.ConnectedLayerOppositeSideCenter,
                                  };
                RemoveValues(allPositionTypes, removeItems);
            }

            // Join types that are neither F nor L joins return the list unchanged.
            return allPositionTypes;
        }

        private static void RemoveValues(List<EnumerationMember> allAllignTypes, List<JoinItemPossition> removeItems)
        {
            // Walks backwards so RemoveAt does not shift the indexes still to be visited. Members
            // whose Value does not parse as a JoinItemPossition are kept.
            for (var i = allAllignTypes.Count - 1; i >= 0; i--)
            {
                if (Enum.TryParse(allAllignTypes[i].Value.ToString(), out JoinItemPossition changedHostAllignType) && removeItems.Contains(changedHostAllignType))
                {
                    allAllignTypes.RemoveAt(i);
                }
            }
        }

        private static void TranslateToRidgeSpecificTerms(List<EnumerationMember> allAllignTypes)
        {
            // Rewrites each member's Description with the ridge wording for its position and keeps
            // its Value; members that do not parse keep their old text. The three Translate
            // methods below work the same way with other wording.
            for (var i = allAllignTypes.Count - 1; i >= 0; i--)
            {
                if (Enum.TryParse(allAllignTypes[i].Value.ToString(), out JoinItemPossition changedHostAllignType))
                {
                    allAllignTypes[i].Description = changedHostAllignType.GetRidgeTranslation();
                }
            }
        }

        private static void TranslateToJoinedOpeningBottomTrimmerSpecificTerms(List<EnumerationMember> allAllignTypes)
        {
            for (var i = allAllignTypes.Count - 1; i >= 0; i--)
            {
                if (Enum.TryParse(allAllignTypes[i].Value.ToString(), out JoinItemPossition changedHostAllignType))
                {
                    allAllignTypes[i].Description = changedHostAllignType.GetJoinedBottomTrimmerTranslation();
                }
            }
        }

        private static void TranslateToJoinedOpeningBottomTrimmerWindowWindowSpecificTerms(List<EnumerationMember> allAllignTypes)
        {
            for (var i = allAllignTypes.Count - 1; i >= 0; i--)
            {
                if (Enum.TryParse(allAllignTypes[i].Value.ToString(), out JoinItemPossition changedHostAllignType))
                {
                    allAllignTypes[i].Description = changedHostAllignType.GetJoinedBottomTrimmerWindowWindowTranslation();
                }
            }
        }

        private static void TranslateToStudSpecificTerms(List<EnumerationMember> allAllignTypes)
        {
            for (var i = allAllignTypes.Count - 1; i >= 0; i--)
            {
                if (Enum.TryParse(allAllignTypes[i].Value.ToString(), out JoinItemPossition changedHostAllignType))
                {
                    allAllignTypes[i].Description = changedHostAllignType.GetStudTranslation();
                }
            }
        }

        private static void TranslateToNoggingSpecificTerms(List<EnumerationMember> allAllignTypes)
        {
            for (var i = allAllignTypes.Count - 1; i >= 0; i--)
            {
                if (Enum.TryParse(allAllignTypes[i].Value.ToString(), out JoinItemPossition changedHostAllignType))
                {
                    allAllignTypes[i].Description = changedHostAllignType.GetNoggingTranslation();
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Throws because the converter only filters the offered choices and never maps a
            // selection back.
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
