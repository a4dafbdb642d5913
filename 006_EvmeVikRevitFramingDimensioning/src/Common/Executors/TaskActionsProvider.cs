/*
 * Hands out the panel's actions, enumerating the given sequence on the first request and reusing
 * that list on every later one.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Revit.FramingDimensioning.Common.Executors
{
    /// <summary>
    /// Gives the panel's actions, made once.
    /// </summary>
    public class TaskActionsProvider : IProvider<IEnumerable<TaskAction>>
    {
        private readonly IEnumerable<TaskAction> _taskActions;
        private List<TaskAction> _made;

        public TaskActionsProvider(IEnumerable<TaskAction> taskActions)
        {
            _taskActions = taskActions;
        }

        /// <summary>
        /// A deferred sequence that builds the actions runs only once, so the same instances come
        /// back each time; later changes to the source are not seen.
        /// </summary>
        public IEnumerable<TaskAction> Provide() => _made ?? (_made = _taskActions.ToList());
    }
}
