using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The sheet of an assembly configuration: the title block it is made with (kept by name, so
    /// it is found again in any project) and the text around the assembly name in its number.
    /// </summary>
    public class AssemblyViewSheetConfigItem : AssemblyViewConfigItem
    {
        public AssemblyViewSheetConfigItem()
        {
        }

        public AssemblyViewSheetConfigItem(FamilySymbol titleBlock, RevitAssemblyViewType viewType, bool createView, string viewName, Document doc, ViewTemplateConfigItem viewTemplate, bool createFreeView)
            : base(viewType, createView, viewName)
        {
            SetDoc(doc);
            if (viewTemplate != null)
            {
                ViewTemplate = viewTemplate;
            }
            CreateFreeView = createFreeView;
            TitleBlockName = titleBlock?.Name;
            TitleBlockFullName = titleBlock == null ? null : GetFullName(titleBlock);
        }

        /// <summary>
        /// The title block type name; blank for none.
        /// </summary>
        public string TitleBlockName { get; set; }

        /// <summary>
        /// Family and type, "Family: Type".
        /// </summary>
        public string TitleBlockFullName { get; set; }

        public string SheetNumberPrefix { get; set; } = "";

        public string SheetNumberPostfix { get; set; } = "";

        /// <summary>
        /// The title block of the document with this full name (else with this type name); null
        /// when the document has none of them.
        /// </summary>
        public FamilySymbol GetTitleBlockSymbol(Document doc)
        {
            if (string.IsNullOrWhiteSpace(TitleBlockName))
            {
                return null;
            }
            var titleBlocks = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_TitleBlocks)
                .OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
            return titleBlocks.FirstOrDefault(x => GetFullName(x) == TitleBlockFullName)
                ?? titleBlocks.FirstOrDefault(x => x.Name == TitleBlockName);
        }

        public ElementId GetTitleBlockId(Document doc)
        {
            return GetTitleBlockSymbol(doc)?.Id;
        }

        /// <summary>
        /// Numbers the sheet prefix + assembly name + postfix. Nothing changes without a sheet
        /// item or when the number is taken.
        /// </summary>
        public static void SetSheetNumberStatic(ViewSheet sheet, AssemblyInstance assembly, AssemblyViewSheetConfigItem conf)
        {
            if (sheet == null || assembly == null || conf == null)
            {
                return;
            }
            var number = conf.SheetNumberPrefix + assembly.AssemblyTypeName + conf.SheetNumberPostfix;
            var taken = new FilteredElementCollector(sheet.Document).OfClass(typeof(ViewSheet)).Cast<ViewSheet>()
                .Any(x => x.Id != sheet.Id && x.SheetNumber == number);
            if (!taken)
            {
                sheet.SheetNumber = number;
            }
        }

        private static string GetFullName(FamilySymbol symbol)
        {
            return symbol.FamilyName + ": " + symbol.Name;
        }
    }
}
