using System.Collections;
using System.Windows.Forms;
using EvmeVik.Utilities.Comparers;

namespace EvmeVik.Revit.Extentions.BIDGUI
{
    /// <summary>
    /// Orders tree nodes by their text, numbers in it by value ("Level 2" before "Level 10").
    /// </summary>
    public class NodeSorter : IComparer
    {
        private readonly AlphanumComparatorFast<string> _comparer = new AlphanumComparatorFast<string>(false);

        public int Compare(object x, object y)
        {
            return _comparer.Compare((x as TreeNode)?.Text, (y as TreeNode)?.Text);
        }
    }
}
