/*
 * Builds a shared core that owns a document manager created from the Revit application and a pair
 * parser that is handed this core. DocH is assigned before the parser is constructed, so it is
 * already set when the parser receives the core.
 */
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.CutOpeningPro
{
    public class CoBimCoreManager
    {
        public CutDocumentManager DocH { get; set; }
        public CutOpeningPairParserMaster BimParser { get; set; }
        public CoBimCoreManager(UIApplication uiApp)
        {
            DocH = new CutDocumentManager(uiApp);
            BimParser = new CutOpeningPairParserMaster(this);
        }

        public CoBimCoreManager(UIApplication uiApp, bool includeCopyPastedLinInstances)
        {
            // The flag goes only to the document manager; the parser is built exactly as in the
            // other constructor.
            DocH = new CutDocumentManager(uiApp, includeCopyPastedLinInstances);
            BimParser = new CutOpeningPairParserMaster(this);
        }
    }
}
