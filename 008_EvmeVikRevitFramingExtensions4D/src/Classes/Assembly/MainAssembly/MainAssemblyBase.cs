using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    /// <summary>
    /// The assemblies of one assembly type: the main one, whose views the workshop tools keep, and
    /// the list of the type's assemblies.
    /// </summary>
    public class MainAssemblyBase
    {
        public MainAssemblyBase(AssemblyInstance mainAssemblie, List<AssemblyInstance> allAssembliesOfMainType)
        {
            MainAssemblie = mainAssemblie;
            AllAssembliesOfMainType = allAssembliesOfMainType;
        }

        public AssemblyInstance MainAssemblie { get; protected set; }

        public List<AssemblyInstance> AllAssembliesOfMainType { get; protected set; }
    }
}
