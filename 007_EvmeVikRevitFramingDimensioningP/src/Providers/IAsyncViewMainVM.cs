/*
 * Declares a disposable view model contract that exposes a settable title and produces a sequence
 * of task actions.
 */
using EvmeVik.Revit.FramingDimensioning.Common.Executors;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public interface IAsyncViewMainVM : IDisposable
    {
        IEnumerable<TaskAction> CreateTaskActions();

        string Title { get; set; }
    }
}
