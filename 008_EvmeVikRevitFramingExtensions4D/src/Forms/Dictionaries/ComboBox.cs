/*
 * Declares an empty user control named ComboBox with no behaviour of its own.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Forms.Dictionaries
{
    public class ComboBox : System.Windows.Controls.UserControl
    {
        public ComboBox()
        {

        }
    }
}
