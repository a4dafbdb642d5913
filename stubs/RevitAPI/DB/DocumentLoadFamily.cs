// Stand-in for the Revit API: loading a family file into a document. A family file (.rfa) here is
// a small model file (see DocumentXml) holding one Family element and its FamilySymbol elements
// (family="id of the Family element in the file"); the family takes the file's name, as in Revit.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>
        /// As LoadFamily, and a family of the file's name already loaded is loaded over: it stays
        /// (with its instances) and takes the file's types it lacks.
        /// </summary>
        public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
        {
            family = Elements.OfType<Family>().FirstOrDefault(f => f.Name == Path.GetFileNameWithoutExtension(filename));
            if (family == null) return LoadFamily(filename, out family);
            if (!File.Exists(filename)) return false;
            var nodes = XDocument.Load(filename).Root.Elements("element").ToList();
            ElementId idInFile = IdOf(nodes.First(n => (string)n.Attribute("class") == nameof(Family)), "id");
            foreach (XElement node in nodes.Where(n => (string)n.Attribute("class") == nameof(FamilySymbol)))
            {
                var symbol = (FamilySymbol)Read(node);
                ElementId familyId = family.Id;
                if (symbol.FamilyId != idInFile || Elements.OfType<FamilySymbol>().Any(s => s.FamilyId == familyId && s.Name == symbol.Name)) continue;
                symbol.Id = ElementId.InvalidElementId;
                symbol.FamilyId = family.Id;
                AddElement(symbol);
            }
            return true;
        }

        /// <summary>
        /// Copies the file's family and its types into the document with new ids. False, with no
        /// family, when the file is missing or holds no family, or a family of its name is
        /// already loaded.
        /// </summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            if (!File.Exists(filename)) return false;
            string name = Path.GetFileNameWithoutExtension(filename);
            if (Elements.OfType<Family>().Any(f => f.Name == name)) return false;
            var nodes = XDocument.Load(filename).Root.Elements("element").ToList();
            XElement familyNode = nodes.FirstOrDefault(n => (string)n.Attribute("class") == nameof(Family));
            if (familyNode == null) return false;
            var loaded = (Family)Read(familyNode);
            ElementId idInFile = loaded.Id;
            loaded.Id = ElementId.InvalidElementId;
            loaded.Name = name;
            AddElement(loaded);
            foreach (XElement node in nodes.Where(n => (string)n.Attribute("class") == nameof(FamilySymbol)))
            {
                var symbol = (FamilySymbol)Read(node);
                if (symbol.FamilyId != idInFile) continue;
                symbol.Id = ElementId.InvalidElementId;
                symbol.FamilyId = loaded.Id;
                AddElement(symbol);
            }
            family = loaded;
            return true;
        }
    }
}
