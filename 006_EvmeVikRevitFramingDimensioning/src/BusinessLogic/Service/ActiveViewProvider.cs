using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service
{
    /// <summary>
    /// The view active in the document when asked.
    /// </summary>
    public class ActiveViewProvider : IProvider<View>
    {
        private readonly UIDocument _uiDocument;

        public ActiveViewProvider(UIDocument uiDocument)
        {
            _uiDocument = uiDocument;
        }

        public View Provide() => _uiDocument.ActiveView;
    }
}
