using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace EvmeVik.Revit.Extentions.BIDGUI
{
    /// <summary>
    /// Builds the tree of an element grid in a grouping of its own instead of the grouping by
    /// fields: every node that holds rows gets them in treeRows.
    /// </summary>
    public interface ITreeViewController
    {
        void FillTree(TreeNode rootNode, DataTable table, Dictionary<TreeNode, List<DataRow>> treeRows);
    }
}
