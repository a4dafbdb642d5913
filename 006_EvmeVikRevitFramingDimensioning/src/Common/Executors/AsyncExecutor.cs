using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace EvmeVik.Revit.FramingDimensioning.Common.Executors
{
    /// <summary>
    /// Runs a modeless window's actions in Revit's context. Started from a command it runs them
    /// at once; started with Revit (a dockable pane) it keeps them until Revit is idle and gives
    /// the UIApplication.
    /// </summary>
    public class AsyncExecutor : IExecutor
    {
        private readonly Queue<Tuple<Action<UIApplication>, Action<bool>>> _waiting = new Queue<Tuple<Action<UIApplication>, Action<bool>>>();
        private UIApplication _uiApp;

        public AsyncExecutor(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        public AsyncExecutor(UIControlledApplication uiContrApp)
        {
            uiContrApp.Idling += Idling;
        }

        public void Execute(Action<UIApplication> action) => Execute(action, null);

        /// <summary>
        /// The callback hears whether the action ran without an exception (which it then takes).
        /// </summary>
        public void Execute(Action<UIApplication> action, Action<bool> callback)
        {
            _waiting.Enqueue(Tuple.Create(action, callback));
            if (_uiApp != null)
                RunWaiting();
        }

        private void Idling(object sender, IdlingEventArgs e)
        {
            _uiApp = sender as UIApplication ?? _uiApp;
            if (_uiApp != null)
                RunWaiting();
        }

        private void RunWaiting()
        {
            while (_waiting.Count > 0)
            {
                Tuple<Action<UIApplication>, Action<bool>> task = _waiting.Dequeue();
                try
                {
                    task.Item1(_uiApp);
                }
                catch (Exception) when (task.Item2 != null)
                {
                    task.Item2(false);
                    continue;
                }
                task.Item2?.Invoke(true);
            }
        }
    }
}
