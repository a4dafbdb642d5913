using System;
using System.Reflection;

namespace EvmeVik.Revit.WPFStyles.EventsHandlers
{
    /// <summary>
    /// Weak event handlers: the subscription does not keep the handler's object alive.
    /// </summary>
    public static class EventHandlerUtils
    {
        /// <summary>
        /// Wraps an event handler (of the form (object sender, EventArgs e)) so that the event
        /// source holds only a weak reference to the handler's object. When an event arrives after
        /// that object has been collected, unregister is called with the wrapper to remove it.
        /// A static handler is returned as it is.
        /// </summary>
        public static TDelegate MakeWeakSpecial<TDelegate>(TDelegate handler, Action<TDelegate> unregister) where TDelegate : class
        {
            var target = (Delegate)(object)handler;
            if (target.Target == null)
                return handler;
            return new WeakHandler<TDelegate>(target, unregister).Handler;
        }

        private class WeakHandler<TDelegate> where TDelegate : class
        {
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Action<TDelegate> _unregister;

            public WeakHandler(Delegate handler, Action<TDelegate> unregister)
            {
                _target = new WeakReference(handler.Target);
                _method = handler.Method;
                _unregister = unregister;
                Handler = (TDelegate)(object)Delegate.CreateDelegate(typeof(TDelegate), this, GetType().GetMethod(nameof(Invoke)));
            }

            public TDelegate Handler { get; }

            public void Invoke(object sender, EventArgs e)
            {
                object target = _target.Target;
                if (target == null)
                {
                    _unregister?.Invoke(Handler);
                    return;
                }
                _method.Invoke(target, new[] { sender, e });
            }
        }
    }
}
