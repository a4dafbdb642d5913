using System;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace EvmeVik.Common.UI
{
    /// <summary>
    /// Closes a modeless window once another document is active than the one it was opened on,
    /// so its actions never run on a document they were not meant for.
    /// </summary>
    public class ModlessWindowDocumentChangingHelper
    {
        private readonly Window _window;
        private readonly UIApplication _uiApp;
        private readonly Document _document;

        public ModlessWindowDocumentChangingHelper(Window window, UIApplication uiApp)
        {
            _window = window;
            _uiApp = uiApp;
            _document = uiApp.ActiveUIDocument?.Document;
            _uiApp.Idling += Idling;
            _window.Closed += Closed;
        }

        private void Idling(object sender, IdlingEventArgs e)
        {
            if (_uiApp.ActiveUIDocument?.Document != _document)
                _window.Close();
        }

        private void Closed(object sender, EventArgs e)
        {
            _uiApp.Idling -= Idling;
            _window.Closed -= Closed;
        }
    }
}
