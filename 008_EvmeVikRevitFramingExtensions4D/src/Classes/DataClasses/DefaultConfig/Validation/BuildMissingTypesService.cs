using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Validation
{
    /// <summary>
    /// Creates the missing types of a report in the document: each is made as a copy of a type
    /// of its family under the missing type's name, and the report line takes the new type.
    /// Lines whose family is not loaded are left for loading from the library.
    /// </summary>
    public class BuildMissingTypesService
    {
        private readonly Document _doc;

        public BuildMissingTypesService(Document doc)
        {
            _doc = doc;
        }

        public void Build(List<AssemblyErrorLogItemFraming> items)
        {
            var symbols = new FilteredElementCollector(_doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
            using (var transaction = new Transaction(_doc, "Build missing types"))
            {
                transaction.Start();
                foreach (var item in items)
                {
                    var family = symbols.Where(s => s.FamilyName == item.MissingTypeFamilyName).ToList();
                    if (family.Count == 0)
                        continue;
                    var symbol = family.FirstOrDefault(s => s.Name == item.MissingTypeName);
                    if (symbol == null)
                    {
                        symbol = (FamilySymbol)family[0].Duplicate(item.MissingTypeName);
                        symbols.Add(symbol);
                    }
                    item.NewTypeUID = symbol.UniqueId;
                    item.Update(_doc);
                }
                transaction.Commit();
            }
        }
    }
}
