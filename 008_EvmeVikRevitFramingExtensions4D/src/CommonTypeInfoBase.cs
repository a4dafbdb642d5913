using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace EvmeVik.Revit.FramingExtensions4D
{
    /// <summary>
    /// A member type a framing configuration uses, kept by its family and type names, its unique
    /// id and its section size, so it can be found again in any project.
    /// </summary>
    public class CommonTypeInfoBase
    {
        public string TypeName { get; set; } = "";

        public string TypeFamilyName { get; set; } = "";

        public string TypeUID { get; set; } = "";

        public double Width { get; set; }

        public double Depth { get; set; }

        /// <summary>
        /// The type as the configuration first named it, when the project did not hold it.
        /// </summary>
        [XmlIgnore]
        public OriginalTypeInfoNotFoundInCurrentProject OriginallyNotFoundInProject { get; set; }

        /// <summary>
        /// The unique id of the type the user chose in place of a missing one; null while none
        /// was chosen.
        /// </summary>
        public string FixedByUserSelection { get; set; }

        /// <summary>
        /// The project's symbol of this type: by unique id, else by family and type name. Null
        /// when the project holds neither.
        /// </summary>
        public FamilySymbol GetFramingSymbol(Document doc, double currentLayerWidth)
        {
            return doc.GetElement(TypeUID ?? "") as FamilySymbol
                   ?? new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                       .FirstOrDefault(x => x.FamilyName == TypeFamilyName && x.Name == TypeName);
        }

        /// <summary>
        /// Takes the unique id and names of the project's symbol of this type. A type the project
        /// does not hold is remembered as originally not found, when markMissing is set.
        /// </summary>
        public void UpdateTypeInfo(Document doc, bool markMissing = true)
        {
            var symbol = GetFramingSymbol(doc, Width);
            if (symbol == null)
            {
                if (markMissing && OriginallyNotFoundInProject == null)
                    OriginallyNotFoundInProject = new OriginalTypeInfoNotFoundInCurrentProject(this);
                return;
            }

            TypeUID = symbol.UniqueId;
            TypeName = symbol.Name;
            TypeFamilyName = symbol.FamilyName;
        }
    }
}
