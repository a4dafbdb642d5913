using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    /// <summary>
    /// All assemblies of the type of a given assembly (the main one among them), and which is
    /// main: the one the selector picks, else the given assembly.
    /// </summary>
    public class MainAssemblyAndCopies : MainAssemblyBase
    {
        public MainAssemblyAndCopies(AssemblyInstance assembly, Func<List<AssemblyInstance>, AssemblyInstance> selectMainAssembly)
            : base(assembly, FramingAssemblyManagerUtils.GetAllAssemblyInstancesOfType(assembly.Document, assembly.AssemblyTypeName))
        {
            MainAssemblie = selectMainAssembly(AllAssembliesOfMainType) ?? assembly;
        }
    }
}
