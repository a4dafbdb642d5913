using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.Extentions.Licencing;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Commands
{
    /// <summary>
    /// Start-up step: adds the framing shared parameters of the library (the full library path
    /// start-up stores) to the document, in one transaction. Behind the licence check.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandCreateFramingSharedParameters : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var result = Result.Cancelled;
            LicencingManager.LaunchProtectedTool(() =>
            {
                var doc = commandData.Application.ActiveUIDocument.Document;
                using (var tr = new Transaction(doc, "Framing Shared Parameters"))
                {
                    tr.Start();
                    FramingSharedParameterStartupCreator.CreateSharedParameters(doc, ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsD25.LibraryPathFull", ""));
                    tr.Commit();
                }
                result = Result.Succeeded;
            });
            return result;
        }
    }
}
