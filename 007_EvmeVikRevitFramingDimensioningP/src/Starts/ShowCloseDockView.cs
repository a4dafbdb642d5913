/*
 * Toggles the dockable pane registered under StartUp.dockGuid: it hides the pane if it is shown
 * and shows it otherwise.
 */
#region Namespaces

using EvmeVik.Revit.FramingDimensioning.Plugin.Applications;
using Autodesk.Revit.UI;

#endregion

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public class ShowCloseDockView : ICommandStart
    {
        #region Methods

        public Result Start(UIApplication uiApp)
        {
            var dockablePane = uiApp.GetDockablePane(new DockablePaneId(StartUp.dockGuid));

            if (dockablePane.IsShown())
            {
                dockablePane.Hide();
            }
            else
            {
                dockablePane.Show();
            }
            return Result.Succeeded;
        }

        #endregion
    }
}
