using System;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.FramingDimensioning.Common.Executors
{
    /// <summary>
    /// Provides execution model. Use it when you need to raise event of external application
    /// </summary>
    public interface IExecutor
    {
        /// <summary>
        /// Execute action on external application
        /// </summary>
        /// <param name="action">Action to be executed outside of the IExecutor's owner.</param>
        void Execute(Action<UIApplication> action);

        /// <summary>
        /// Execute action on external application
        /// </summary>
        /// <param name="action">Action to be executed outside of the IExecutor's owner.</param>
        /// <param name="callback">Callback to be execute when all is done</param>
        void Execute(Action<UIApplication> action, Action<bool> callback);
    }
}
