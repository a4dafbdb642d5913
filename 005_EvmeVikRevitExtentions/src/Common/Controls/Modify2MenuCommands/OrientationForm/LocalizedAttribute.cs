using System;
using System.ComponentModel;

namespace EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm
{
    /// <summary>
    /// Caption of an enum member: Key is the localization key, the description is the text shown
    /// when the key has no translation.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedAttribute : DescriptionAttribute
    {
        public LocalizedAttribute(string key, string description) : base(description)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
