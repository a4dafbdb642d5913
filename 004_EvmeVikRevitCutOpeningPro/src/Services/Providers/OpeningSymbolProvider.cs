using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;

namespace EvmeVik.Revit.CutOpeningPro.Services.Providers
{
    /// <summary>
    /// The family type of a joined opening: a joined opening is always rectangular.
    /// </summary>
    public class OpeningSymbolProvider : IValueProvider<Document, FamilySymbol>
    {
        public FamilySymbol Provide(Document item)
        {
            return CutDocumentManager.GetOpeningSymbolByOpeningShape(item, OpeningShape.Rectangle);
        }
    }
}
