/*
 * WPF multi-binding converters that trim a bound list of items or enumeration members using
 * another bound value, such as a category id, a configuration string or a rule, plus one that
 * turns a configuration's category into an enabled flag. Each class returns itself from
 * ProvideValue, so XAML can use it inline as a markup extension with no resource entry. The
 * filters copy the incoming sequence or build a new one, so the bound source collection is left
 * unchanged. Errors from casts and lookups are swallowed; most converters then return one of the
 * bound inputs unfiltered. ConvertBack is unsupported in all of them.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using static EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions.MultilangEnumerationExtensionOrdered;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop.MarkupExtension;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using Autodesk.Revit.DB;
using ElementId = Autodesk.Revit.DB.ElementId;
using Location = EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop.Location;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class TagSymbolByCategory : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            try
            {
                // With fewer than two values there is nothing to filter by, so control drops to
                // the fallback and the first value is returned as is.
                if (values.Length > 1)
                {
                    // ToList copies the list so that RemoveAll does not change the source. If
                    // values[0] is not a List of this type, the "as" cast gives null and ToList
                    // throws; the catch below turns that into the unfiltered fallback.
                    List<ElementAndIdAndName> List = (values[0] as List<ElementAndIdAndName>).ToList();

                    if (values[1] is ElementId)
                    {
                        ElementId CatId = (ElementId)values[1];

                        if (CatId != ElementId.InvalidElementId)
                        {
                            // Maps the chosen host category to the category of its tags, e.g.
                            // Structural Framing becomes Structural Framing Tags. A category
                            // outside the three mapped ones gives InvalidElementId, so every entry
                            // that has an element is then removed.
                            ElementId tagCatId = CatIdToTagId(CatId);

                            // Entries with no element are always kept. Entries with an element
                            // stay only if that element's category equals the tag category.
                            List.RemoveAll(x => x.Elem != null && x.Elem.Category.Id != tagCatId);

                            return List.ToArray();
                        }


                    }

                }

            }
            catch
            {

            }

            // Reached on an invalid category id, a non-ElementId second value, too few values or
            // any exception. If values itself is null, the Length access throws inside the try and
            // this returns null.
            return values?.FirstOrDefault();

        }

        /// <summary>
        /// Only Structural Framing, Structural Connections and Rebar are mapped. Any other id, and
        /// any failure while reading the id, yields InvalidElementId.
        /// </summary>
        public ElementId CatIdToTagId(ElementId catId)
        {
            try
            {
                if (catId.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
                {
                    return new ElementId(BuiltInCategory.OST_StructuralFramingTags);
                }
                else if (catId.IntegerValue == (int)BuiltInCategory.OST_StructConnections)
                {
                    return new ElementId(BuiltInCategory.OST_StructConnectionTags);
                }
                else if (catId.IntegerValue == (int)BuiltInCategory.OST_Rebar)
                {
                    return new ElementId(BuiltInCategory.OST_RebarTags);
                }

            }
            catch
            {

            }
            return ElementId.InvalidElementId;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");

        }

        /// <summary>
        /// Returning the instance lets the same object act both as the markup extension and as the
        /// converter.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class MultiSheetTemplatesByConfiguration : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            try
            {
                if (values.Length > 1)
                {
                    List<ElementIdAndNameAndNumber> List = (values[0] as List<ElementIdAndNameAndNumber>).ToList();

                    // Only a string second value filters the list; any other type falls through to
                    // the unfiltered list.
                    if (values[1] is string)
                    {
                        // An entry is dropped only when it has a valid id, non-null AditionalData
                        // and that data differs from the string. For example, with "A" selected, a
                        // valid entry tagged "B" is removed, while entries tagged "A", untagged
                        // entries and invalid-id entries stay.
                        List.RemoveAll(x => x.ElementID != ElementId.InvalidElementId && x.AditionalData != null && x.AditionalData != values[1].ToString());

                        return List.ToArray();
                    }

                }

            }
            catch
            {
            }
            return values?.FirstOrDefault();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");

        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }



    public class MultiBindingValidOpeningHeaderType : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            try
            {

                // Only values[0] is read, and it must be an EnumerationMember array; any other
                // value makes ToList throw, and the catch returns values[0] unchanged.
                List<MarkupExtensions.EnumerationExtension.EnumerationMember> List = (values[0] as MarkupExtensions.EnumerationExtension.EnumerationMember[]).ToList();

                // The allowed header types depend on the global standard header stud type, not on
                // a bound value. A change to that setting takes effect only when WPF runs this
                // conversion again.
                List.RemoveAll(x => !OpeningHeaderTypeUtils.IsConfigurationAllowed((OpeningHeaderType)x.Value, GLOBAL_SETTINGS.StandartHeaderStudType));

                return List.ToArray();

            }
            catch
            {
            }
            return values?.FirstOrDefault();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");

        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class MultiBindingCategories : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            try
            {
                if (values.Length > 1)
                {
                    List<ElementAndIdAndName> List = (values[0] as List<ElementAndIdAndName>).ToList();


                    if (values[1] is ElementId)
                    {
                        ElementId CatId = (ElementId)values[1];

                        // An invalid category id means no category is chosen, so the full list is
                        // returned.
                        if (CatId != ElementId.InvalidElementId)
                        {
                            // Same rule as the tag filter, but each element's category is compared
                            // with the chosen category itself: entries without an element survive.
                            List.RemoveAll(x => x.Elem != null && x.Elem.Category.Id != CatId);

                            return List.ToArray();
                        }
                        else
                        {
                            return values?.FirstOrDefault();
                        }


                    }

                }

            }
            catch
            {

            }
            return values?.FirstOrDefault();

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");

        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class ElementConnectionOrderer : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public ElementConnectionOrderer()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Both the member array and the rule must be present. Members keep the order they
                // have in values[0].
                if (values[0] != null && values[1] != null)
                {
                    List<EnumerationMember> List = (values[0] as EnumerationMember[]).ToList();

                    List<EnumerationMember> ValidConnections = new List<EnumerationMember>();

                    foreach (EnumerationMember Connetion in List)
                    {
                        // values[1] is passed through an "as" cast, so a second value that is not
                        // an SDRule reaches the check as null.
                        if (ElementConnectionEnumUtils.IsConnectionAllowed((EndConnections)Connetion.Value, values[1] as SDRule))
                        {
                            ValidConnections.Add(Connetion);
                        }

                    }

                    return ValidConnections.ToArray();

                }
            }

            catch
            {

            }

            // When either input is null or an exception occurs, the second bound value is returned
            // instead of a list.
            return values[1];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class LocationCategories : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public LocationCategories()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values[0] != null && values[1] != null)
                {
                    var CurrentValue = values[1] as SDRule;


                    EnumerationMember[] Ordered = values[0] as EnumerationMember[];

                    List<Location> Locations = new List<Location>();

                    foreach (EnumerationMember loc in Ordered)
                    {
                        // Each member's value is cast to Location and checked against the rule
                        // from values[1].
                        if (LocationEnumUtils.IsLocationAllowed((Location)loc.Value, CurrentValue))
                        {
                            // The Location value itself is collected, not its EnumerationMember,
                            // so this converter returns a List of Location rather than a member
                            // array.
                            Locations.Add((Location)loc.Value);
                        }
                    }

                    return Locations;

                }
            }

            catch
            {

            }

            return values[1];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class ConnectionRuleCategories : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public ConnectionRuleCategories()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Only values[0], values[2] and, when present, values[5] are read; any other bound
                // values are not used here.
                if (values[0] != null && values[2] != null)
                {
                    // A null [5] gives a null detail family name.
                    string DetailFamilyName = values.Length > 5 ? values[5]?.ToString() : null;


                    EnumerationMember[] Ordered = values[0] as EnumerationMember[];

                    List<EnumerationMember> ValidConnections = new List<EnumerationMember>();

                    foreach (EnumerationMember conn in Ordered)
                    {
                        // Each connection direction is checked against the rule in values[2]
                        // together with the optional detail family name.
                        if (ConnectionEnumUtils.IsConnectionRuleAllowed((ConnectionDirection)conn.Value, values[2] as SDRule, DetailFamilyName))
                        {
                            ValidConnections.Add(conn);
                        }
                    }

                    return ValidConnections.ToArray();

                }
            }

            catch
            {

            }

            // When values[0] or values[2] is null, or an exception occurs, values[2] is returned
            // instead of a list.
            return values[2];
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class ConnectionRuleEnabledConverter : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public ConnectionRuleEnabledConverter()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values[0] != null)
                {
                    // The configuration's ElementCategory name is turned into a BuiltInCategory
                    // before the comparison.
                    BuiltInCategory Category = SmartDetailSupportedCategories.GetBuiltInCategoryFromName((values[0] as SmartDetailsConfiguration).ElementCategory);

                    // Generic Model and Curtain Wall Panel configurations disable connection
                    // rules.
                    if (Category == BuiltInCategory.OST_GenericModel || Category == BuiltInCategory.OST_CurtainWallPanels)
                    {
                        return false;
                    }
                }
            }

            catch
            {

            }

            // Every other category, a null configuration and any exception all give true.
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class CutSettingsValuesConverter : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public CutSettingsValuesConverter()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values[0] != null && values[1] != null)
                {
                    // The category comes from the configuration in values[1]; the option array is
                    // in values[0].
                    BuiltInCategory Category = SmartDetailSupportedCategories.GetBuiltInCategoryFromName((values[1] as SmartDetailsConfiguration).ElementCategory);

                    if (Category == BuiltInCategory.OST_Walls || Category == BuiltInCategory.OST_Floors || Category == BuiltInCategory.OST_Roofs)
                    {
                        // For walls, floors and roofs the CutWallFloorRoof choice is removed.
                        // Other categories fall through and get the full array from values[0].
                        return (values[0] as MarkupExtensions.MultilangEnumerationExtension.EnumerationMember[]).ToList().Where(x => (CutConnectedElementWithDetailType)x.Value != CutConnectedElementWithDetailType.CutWallFloorRoof).ToArray();
                    }
                }
            }

            catch
            {

            }

            return values?.FirstOrDefault();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

}
