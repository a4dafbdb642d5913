/*
 * Two Revit external commands pass their call data to a new Core instance and differ only in the
 * action name they give it. After Core.Start returns, the message and Result left on that instance
 * are handed back to Revit.
 */
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Attributes;
using Ac.Products;

namespace EvmeVik.Revit.CutOpeningPro
{
    /// <summary>
    /// With manual mode Revit opens no transaction for the command, so any change to the model must
    /// run inside a transaction that the called code starts itself.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class commandInsertStructuralOpenings : Autodesk.Revit.UI.IExternalCommand, Autodesk.Revit.UI.IExternalCommandAvailability 
    {
        public Autodesk.Revit.UI.Result Execute(
          Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Core CInstance = new Core();
            CInstance.uiApp = commandData.Application;
            // Revit's message is handed in, and because the parameter is ref, whatever Core leaves
            // there is copied back after Start.
            CInstance.message = message;
            CInstance.elements = elements;
            // This action string is the only input that tells Core which of the two commands is
            // running.
            CInstance.action = "commandInsertStructuralOpenings";
            CInstance.actionParam = string.Empty;
            CInstance.Start();
            message = CInstance.message;
            return CInstance.Result;
        }
        /// <summary>
        /// Returning true keeps the command enabled in every context, whatever is selected and even
        /// when no document is open.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }

    [Transaction(TransactionMode.Manual)]
    public class commandInsertUpdateStructuralOpenings : Autodesk.Revit.UI.IExternalCommand, Autodesk.Revit.UI.IExternalCommandAvailability 
    {
        public Autodesk.Revit.UI.Result Execute(
          Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Core CInstance = new Core();
            CInstance.uiApp = commandData.Application;
            CInstance.message = message;
            CInstance.elements = elements;
            // Same setup as the command above; only this action name differs.
            CInstance.action = "commandInsertUpdateStructuralOpenings";
            CInstance.actionParam = string.Empty;
            CInstance.Start();
            message = CInstance.message;
            return CInstance.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
