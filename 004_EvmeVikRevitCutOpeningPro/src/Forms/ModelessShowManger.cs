using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;

namespace EvmeVik.Revit.CutOpeningPro.Forms
{
    /// <summary>
    /// What the show managers of the modeless opening forms share: the form is shown when Revit is
    /// idle and the work queued for it (EnqueueTask) runs one task per idle event; after the form
    /// is closed, one more runs and the handler unsubscribes. Each TManager has its own queue.
    /// </summary>
    public abstract class ModelessShowManger<TManager>
    {
        protected bool CanShowForm;
        protected CoBimCoreManager _docHolder;
        private Form _modelessForm;

        private static Queue<Action> _tasks = new Queue<Action>();

        public static void EnqueueTask(Action task)
        {
            lock (_tasks)
            {
                _tasks.Enqueue(task);
            }
        }

        /// <summary>
        /// Shows the form modeless on the next idle event.
        /// </summary>
        protected void ShowModeless(Form form)
        {
            _modelessForm = form;
            _docHolder.DocH.UiApp.Idling += revitApp_Idling;
            CanShowForm = true;
        }

        protected void revitApp_Idling(object sender, IdlingEventArgs e)
        {
            if (_modelessForm.IsDisposed)
            {
                ProceedTasks();
                _modelessForm = null;
                ((UIApplication)sender).Idling -= revitApp_Idling;
            }
            else
            {
                if (!_modelessForm.Visible && CanShowForm)
                {
                    _modelessForm.Show(new FormWrapper());
                }
                ProceedTasks();
            }
        }

        private static void ProceedTasks()
        {
            try
            {
                lock (_tasks)
                {
                    if (_tasks.Count > 0)
                    {
                        _tasks.Dequeue()();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
