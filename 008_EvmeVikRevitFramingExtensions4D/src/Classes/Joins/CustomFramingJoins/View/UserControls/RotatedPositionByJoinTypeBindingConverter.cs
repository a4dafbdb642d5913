/*
 * Filters the rotated position choices for a custom framing join item. Convert reads the full
 * EnumerationMember array from values[0], the CustomJoinTypeIdentity from values[1] and an
 * optional bool from values[2]. GetValidRotatedPositionTypes then removes options from a copied
 * list. On any exception the unfiltered array is returned, and ConvertBack is not supported.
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

    public class RotatedPositionByJoinTypeBindingConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var allPositionTypes = values[0] as EnumerationMember[];
                var joinTypeIdentity = (CustomJoinTypeIdentity)values[1];
                // Stays null when no third value is bound or it is not a bool, which keeps the
                // center rotated positions available.
                bool? rotate90 = null;

                if (values.Length > 2)
                {
                    try
                    {
                        if (values[2] is bool value)
                        {
                            rotate90 = value;
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }

                var filtered = allPositionTypes.ToList();
                filtered = GetValidRotatedPositionTypes(joinTypeIdentity, filtered, rotate90);
                return filtered.ToArray();
            }
            catch
            {
            }

            return values[0];
        }

        public static List<EnumerationMember> GetValidRotatedPositionTypes(CustomJoinTypeIdentity identity, List<EnumerationMember> allPositionTypes, bool? rotate90)
        {
            // The removal list accumulates across both checks, so the second RemoveValues call
            // repeats the first call's entries; items already removed simply no longer match.
            var removeItems = new List<JoinItemRotatedPositionType>();
            if (identity.IsConnectedWallRotatedPositionsHidden())
            {
                removeItems.AddRange(new List<JoinItemRotatedPositionType>()
                                     {
                                     JoinItemRotatedPositionType.Automatic,
                                     JoinItemRotatedPositionType.AutomaticDepthByJoining,
                                     JoinItemRotatedPositionType.OppositeSideOfConnectedWall,
                                     JoinItemRotatedPositionType.OutsideNearConnectedWall,
                                     });
                RemoveValues(allPositionTypes, removeItems);
            }

            // Only an explicit false removes the center positions; null and true keep them.
            // Example: with connected wall positions hidden and rotate90 false, all six named
            // types are removed and everything else stays; with neither condition, the list comes
            // back unchanged.
            if (rotate90.HasValue && !rotate90.Value)
            {
                removeItems.AddRange(new List<JoinItemRotatedPositionType>()
                                     {
                                     JoinItemRotatedPositionType.CenterExternal,
                                     JoinItemRotatedPositionType.CenterInternal
                                     });
                RemoveValues(allPositionTypes, removeItems);
            }

            return allPositionTypes;
        }

        private static void RemoveValues(List<EnumerationMember> allAllignTypes, List<JoinItemRotatedPositionType> removeItems)
        {
            // Walks backwards so RemoveAt does not shift indexes still to be visited; members
            // whose Value does not parse as a JoinItemRotatedPositionType are kept.
            for (var i = allAllignTypes.Count - 1; i >= 0; i--)
            {
                if (Enum.TryParse(allAllignTypes[i].Value.ToString(), out JoinItemRotatedPositionType changedHostAllignType) && removeItems.Contains(changedHostAllignType))
                {
                    allAllignTypes.RemoveAt(i);
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Selections are never mapped back, so the binding has to stay one-way.
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
