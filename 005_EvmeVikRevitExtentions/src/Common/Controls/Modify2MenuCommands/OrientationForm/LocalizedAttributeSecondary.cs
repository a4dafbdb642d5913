using System;
using System.ComponentModel;

namespace EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm
{
    /// <summary>
    /// A second, untranslated caption of an enum member, read through its description.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedAttributeSecondary : DescriptionAttribute
    {
    }
}
