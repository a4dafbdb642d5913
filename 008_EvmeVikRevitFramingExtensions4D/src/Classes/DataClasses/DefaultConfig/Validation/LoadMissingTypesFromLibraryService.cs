using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Validation
{
    /// <summary>
    /// Loads the families of a report's missing types from the tool's library of framing member
    /// families (one file per family, named after it), in the given transaction; the report lines
    /// whose type is then in the document take it.
    /// </summary>
    public class LoadMissingTypesFromLibraryService
    {
        private readonly Document _doc;
        private readonly Transaction _transaction;

        public LoadMissingTypesFromLibraryService(Document doc, Transaction transaction)
        {
            _doc = doc;
            _transaction = transaction ?? new Transaction(doc, "Load missing types");
        }

        public void Load(List<AssemblyErrorLogItemFraming> items)
        {
            var folder = FramingStartupUtils.GetMainLibraryFilesLocation();
            var started = !_transaction.HasStarted();
            if (started)
                _transaction.Start();
            foreach (var familyName in items.Select(x => x.MissingTypeFamilyName).Distinct())
            {
                var file = Path.Combine(folder, familyName + ".rfa");
                if (File.Exists(file))
                    _doc.LoadFamily(file, null, out _);
            }

            var symbols = new FilteredElementCollector(_doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
            foreach (var item in items)
            {
                var symbol = symbols.FirstOrDefault(s => s.FamilyName == item.MissingTypeFamilyName && s.Name == item.MissingTypeName);
                if (symbol == null)
                    continue;
                item.NewTypeUID = symbol.UniqueId;
                item.Update(_doc);
            }
            if (started)
                _transaction.Commit();
        }
    }
}
