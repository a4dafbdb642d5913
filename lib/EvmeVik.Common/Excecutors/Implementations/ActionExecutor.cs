using System;
using Autodesk.Revit.UI;

namespace EvmeVik.Common.Excecutors.Implementations
{
    /// <summary>
    /// Runs an action on the Revit application it was made with, at once, from within the
    /// command or the external event that is running.
    /// </summary>
    public class ActionExecutor
    {
        private readonly UIApplication _uiApp;

        public ActionExecutor(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        public void Execute(Action<UIApplication> action)
        {
            action(_uiApp);
        }
    }
}
