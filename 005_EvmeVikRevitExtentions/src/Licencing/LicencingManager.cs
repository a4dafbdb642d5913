using System;
using Ac.Mui;
using Autodesk.Revit.UI;
using Sp.Agent;

namespace EvmeVik.Revit.Extentions.Licencing
{
    /// <summary>
    /// Runs a tool only when the licence agent reports a valid licence for the product. Without
    /// one the user gets the licence message and the tool is not started.
    /// </summary>
    public static class LicencingManager
    {
        public static void LaunchProtectedTool(Action tool)
        {
            if (!SpAgent.Product.HasValidLicense())
            {
                TaskDialog.Show(Localization.GetString("captionLicence", "Licence"),
                    Localization.GetString("messageNoValidLicence", "No valid licence was found for this tool. The tool was not started."));
                return;
            }

            tool();
        }
    }
}
