namespace EvmeVik
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The parts 001, 004 and 008 name their own assemblies in pack URIs
    /// (pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component/...), while the suite is built as
    /// one assembly, EvmeVik. Those names resolve to it, whichever command or application Revit enters first.
    /// </summary>
    internal static class PartAssemblies
    {
        private static readonly string[] Names = { "EvmeVik.CommonControls", "EvmeVik.Revit.CutOpeningPro", "EvmeVik.Revit.FramingExtensions4D" };

        [ModuleInitializer]
        internal static void Register()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
                Names.Contains(new AssemblyName(args.Name).Name, StringComparer.OrdinalIgnoreCase) ? typeof(PartAssemblies).Assembly : null;
        }
    }
}
