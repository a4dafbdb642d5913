/*
 * Turns enum values into display text for WPF. MultilangEnumerationExtension is a XAML markup
 * extension that returns an array of Description and Value pairs for each value of an enum, ready
 * for ItemsSource. The text comes from a localized key or a description attribute, and the list
 * can optionally drop untranslated entries and be sorted by text. A subclass reads a secondary
 * attribute instead. MultilangEnumerationConv is a value converter that maps a single enum value
 * to its text, with more fallbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Markup;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.WPFStyles.Attributes;
using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions
{
    public class MultilangEnumerationExtension : MarkupExtension
    {
        /// <summary>
        /// When true, values whose text is blank are left out of the generated list.
        /// </summary>
        public bool SkipItemsWithNoTranslation { get; set; }
        /// <summary>
        /// When true, the localized string for the attribute key is preferred over the attribute's
        /// description.
        /// </summary>
        public bool TryToGetLocalTranslation { get; set; } = true;
        /// <summary>
        /// One row of the generated list: the text shown and the enum value it stands for.
        /// </summary>
        public class EnumerationMember
        {
            public string Description { get; set; }
            public object Value { get; set; }
        }

        private Type _enumType;
        private bool _isOrdered = false;

        /// <summary>
        /// The null check runs before the setter, which would otherwise fail on
        /// Nullable.GetUnderlyingType(null).
        /// </summary>
        public MultilangEnumerationExtension(Type enumType, bool isOrdered = false)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException(nameof(enumType));
            }

            EnumType = enumType;
            _isOrdered = isOrdered;
        }

        public Type EnumType
        {
            get { return this._enumType; }
            private set
            {
                // Re-setting the same type skips the validation.
                if (this._enumType == value)
                {
                    return;
                }

                // Nullable<TEnum> is accepted: the check runs on the underlying enum, and that
                // enum is what gets stored.
                var enumType = Nullable.GetUnderlyingType(value) ?? value;

                if (enumType.IsEnum == false)
                {
                    throw new ArgumentException("Type must be an Enum.");
                }

                this._enumType = enumType;
            }
        }

        /// <summary>
        /// Finds the enum field named by the value's ToString. A combined flags value or an
        /// undefined number such as 7 has no such field, so GetField returns null and the method
        /// returns an empty string.
        /// </summary>
        public virtual string GetMultilanguageString(object enumValue)
        {
            if (enumValue != null)
            {
                var member = enumValue.GetType()
                    .GetField(enumValue.ToString());
                if (member != null)
                {
                    var attrs = (LocalizedAttribute[])member.GetCustomAttributes(typeof(LocalizedAttribute), false);
                    // A blank localized string falls back to the attribute's description rather
                    // than being shown.
                    if (attrs.Length > 0 && TryToGetLocalTranslation && !(string.IsNullOrWhiteSpace(Localization.GetString(attrs[0].Key))))
                    {
                        return Localization.GetString(attrs[0].Key);
                    }
                    else
                    {
                        if (attrs.Length == 0 || string.IsNullOrEmpty(((DescriptionAttribute)attrs[0]).Description))
                        {
                            return string.Empty;
                        }

                        return ((DescriptionAttribute)attrs[0]).Description;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Values appear in Enum.GetValues order, which is ordered by the underlying value. When
        /// ordering is enabled they are then sorted by description instead.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Array enumValues = Enum.GetValues(EnumType);
            List<EnumerationMember> enumerationMembers = new List<EnumerationMember>();
            foreach (var enumValue in enumValues)
            {
                var multilanguageString = GetMultilanguageString(enumValue);
                if (SkipItemsWithNoTranslation && string.IsNullOrWhiteSpace(multilanguageString))
                {
                    continue;
                }

                enumerationMembers.Add(new EnumerationMember
                {
                    Value = enumValue,
                    Description = GetMultilanguageString(enumValue)
                });
            }

            if (!_isOrdered)
            {
                return enumerationMembers.ToArray();
            }
            // Sorting uses the default string comparison, so the order follows the current
            // culture.
            return enumerationMembers.OrderBy(x => x.Description).ToArray();
        }
    }

    /// <summary>
    /// Reads only LocalizedAttributeSecondary descriptions, with no localization lookup, and is
    /// never ordered.
    /// </summary>
    public class MultilangEnumerationExtensionSecondary : MultilangEnumerationExtension
    {
        public MultilangEnumerationExtensionSecondary(Type enumType) : base(enumType)
        {

        }

        public override string GetMultilanguageString(object enumValue)
        {
            if (enumValue != null)
            {
                var member = enumValue.GetType()
                    .GetField(enumValue.ToString());
                if (member != null)
                {
                    LocalizedAttributeSecondary[] attrs = (LocalizedAttributeSecondary[])member.GetCustomAttributes(typeof(LocalizedAttributeSecondary), false);
                    if (attrs.Length == 0 || string.IsNullOrEmpty(((DescriptionAttribute)attrs[0]).Description))
                    {
                        return string.Empty;
                    }

                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Converter that is also a markup extension: ProvideValue returns the instance itself, so XAML
    /// can create it inline without a resource.
    /// </summary>
    public class MultilangEnumerationConv : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // When the text comes back empty, the original value is returned, so the binding still
            // shows something.
            string ret = GetMultilanguageString(value);
            if(!string.IsNullOrEmpty(ret))
            {
                return ret;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "AA";
        }

        /// <summary>
        /// Unlike the extension above, this falls back to the enum name instead of an empty string.
        /// The lookup order is a LocalizationKeyAttribute when there is no LocalizedAttribute, then
        /// the description, then ToString.
        /// </summary>
        public static string GetMultilanguageString(object enumValue)
        {
            if (enumValue != null)
            {
                var member = enumValue.GetType()
                    .GetField(enumValue.ToString());
                if (member != null)
                {
                    var attrs = (LocalizedAttribute[])member.GetCustomAttributes(typeof(LocalizedAttribute), false);
                    if (attrs == null || !attrs.Any())
                    {
                        var localizationKeyAttrs = (LocalizationKeyAttribute[])member.GetCustomAttributes(typeof(LocalizationKeyAttribute), false);
                        if (localizationKeyAttrs.Any())
                        {
                            // The key attribute resolves its text through
                            // FramingLocalizationUtils, passing the key and its default value.
                            return localizationKeyAttrs[0].GetLocalizedString((key, defaultValue) =>
                                FramingLocalizationUtils.GetString(key, defaultValue));
                        }
                    }
                    if (attrs.Length == 0 || string.IsNullOrEmpty(((DescriptionAttribute)attrs[0]).Description))
                    {
                        return enumValue.ToString();
                    }
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }

            return string.Empty;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
