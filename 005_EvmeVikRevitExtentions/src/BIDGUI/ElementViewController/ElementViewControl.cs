using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;

namespace EvmeVik.Revit.Extentions.BIDGUI.ElementViewController
{
    /// <summary>
    /// Shows the elements of an element grid in the model: the commands select or show the
    /// elements of the selected rows, and while turned on, selecting rows selects their elements
    /// in the project.
    /// </summary>
    public class ElementViewControl
    {
        private readonly UcBidData _bidData;
        private readonly string _elementColumnName;
        private readonly DocumentContainer _documentHolder;
        private bool _selectElementsInProject;

        public ElementViewControl(UcBidData bidData, string elementColumnName, DocumentContainer documentHolder)
        {
            _bidData = bidData;
            _elementColumnName = elementColumnName;
            _documentHolder = documentHolder;
        }

        /// <summary>
        /// Adds the select and show commands to the grid's commands and follows the grid's
        /// selection.
        /// </summary>
        public void InitializeConroller()
        {
            _bidData.CommandsController.AddCommand(GlobalConstants.menuItemSelectInProject, (s, e) => SelectInProject());
            _bidData.CommandsController.AddCommand(GlobalConstants.menuItemShowElement, (s, e) => ShowElements());
            _bidData.dataGridView.SelectionChanged += (s, e) =>
            {
                if (_selectElementsInProject)
                    SelectInProject();
            };
        }

        /// <summary>
        /// Turns on or off selecting the elements of the selected rows in the project.
        /// </summary>
        public void SelectElementsInProject(bool select)
        {
            _selectElementsInProject = select;
        }

        private List<ElementId> GetSelectedElementIds()
        {
            return _bidData.dataGridView.GetSelectedRows()
                .Select(x => x.Cells[_elementColumnName].Value as ElementInfoCS)
                .Where(x => x != null && x.Element != null && x.Element.Document == _documentHolder.CurrentProjectDocument)
                .Select(x => x.Element.Id)
                .Distinct()
                .ToList();
        }

        private void SelectInProject()
        {
            _documentHolder.ActiveUiDocument.Selection.SetElementIds(GetSelectedElementIds());
        }

        private void ShowElements()
        {
            List<ElementId> ids = GetSelectedElementIds();
            if (ids.Count > 0)
                _documentHolder.ActiveUiDocument.ShowElements(ids);
        }
    }
}
