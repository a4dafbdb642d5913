// Stand-in for the Revit API: a parameter definition from a shared parameter file.
using System;

namespace Autodesk.Revit.DB
{
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(Guid guid, string name, ForgeTypeId dataType) : base(name, dataType)
        {
            GUID = guid;
        }

        public Guid GUID { get; }
    }
}
