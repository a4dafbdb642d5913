/*
 * Takes the task actions from the provider once, at construction. The command then runs the action
 * a button passes as its parameter by handing its Action to the executor.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.Common.Executors;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// The smart dimensions panel: its actions, run through the executor in Revit's context.
    /// </summary>
    public class AsyncMainViewModel : BindableBase
    {
        private readonly IExecutor _executor;

        public AsyncMainViewModel(IExecutor executor, IProvider<IEnumerable<TaskAction>> taskActionsProvider)
        {
            _executor = executor;
            // ToList fixes the list, so the panel shows the actions as provided at construction.
            TaskActions = taskActionsProvider.Provide().ToList();
            // The command parameter is cast to TaskAction, so a parameter of another type throws
            // an InvalidCastException.
            ExecuteTaskCommand = new RelayCommand(p => Execute((TaskAction)p));
        }

        public List<TaskAction> TaskActions { get; }

        public RelayCommand ExecuteTaskCommand { get; }

        /// <summary>
        /// Only the Action is handed over; the executor decides when and where it runs.
        /// </summary>
        public void Execute(TaskAction taskAction) => _executor.Execute(taskAction.Action);
    }
}
