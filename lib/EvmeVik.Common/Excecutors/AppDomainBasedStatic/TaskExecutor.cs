using System;

namespace EvmeVik.Common.Excecutors.AppDomainBasedStatic
{
    /// <summary>
    /// Runs a tool's document work either at once (modal use) or, once a modeless window has
    /// registered its task queue under its domain name, by queueing it for that window's manager,
    /// which runs the queue when Revit is idle. The registration is kept in the AppDomain's data, so
    /// every copy of the code loaded in the same AppDomain shares it.
    /// </summary>
    public static class TaskExecutor
    {
        /// <summary>
        /// Registers the queueing method of the modeless window known by domainName.
        /// </summary>
        public static void SetModellesTaskExecutor(Action<Action> enqueueTask, string domainName)
        {
            AppDomain.CurrentDomain.SetData(domainName, enqueueTask);
        }

        /// <summary>
        /// Queues the task when a modeless executor is registered under domainName; otherwise runs
        /// it now.
        /// </summary>
        public static void ExecuteTaskModalOrModless(Action task, string domainName)
        {
            Action<Action> enqueueTask = string.IsNullOrEmpty(domainName) ? null : AppDomain.CurrentDomain.GetData(domainName) as Action<Action>;
            if (enqueueTask != null)
            {
                enqueueTask(task);
            }
            else
            {
                task();
            }
        }

        /// <summary>
        /// The same as ExecuteTaskModalOrModless, for work started from a control's external event.
        /// </summary>
        public static void ExecuteTaskModalOrModlessWithExternalEvent(Action task, string domainName)
        {
            ExecuteTaskModalOrModless(task, domainName);
        }
    }
}
