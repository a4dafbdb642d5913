/*
 * Code-behind for a XAML resource dictionary of header templates, with no added logic.
 */
using System.Windows;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Dictionaries
{
    public partial class HeaderTemplates : ResourceDictionary
    {
        public HeaderTemplates()
        {
        }
    }
}
