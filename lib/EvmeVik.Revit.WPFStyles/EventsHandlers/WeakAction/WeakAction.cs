using System;
using System.Reflection;

namespace EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction
{
    /// <summary>
    /// Holds an action without keeping its target alive: once the target object has been
    /// collected, Execute does nothing. With keepTargetAlive, or for a static method, the action
    /// is held as it is.
    /// </summary>
    public class WeakAction
    {
        private readonly Action _staticAction;
        private readonly MethodInfo _method;
        private readonly WeakReference _target;

        public WeakAction(Action action, bool keepTargetAlive = false)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            if (keepTargetAlive || action.Target == null)
            {
                _staticAction = action;
            }
            else
            {
                _method = action.Method;
                _target = new WeakReference(action.Target);
            }
        }

        public void Execute()
        {
            if (_staticAction != null)
            {
                _staticAction();
                return;
            }
            object target = _target.Target;
            if (target != null)
                _method.Invoke(target, null);
        }
    }
}
