// Stand-in for the Revit API: the id of a kind of failure.
using System;

namespace Autodesk.Revit.DB
{
    public class FailureDefinitionId : IEquatable<FailureDefinitionId>
    {
        /// <summary>
        /// In this stub the constructor is internal; in Revit it is public, so add-ins can create
        /// their own failure ids.
        /// </summary>
        internal FailureDefinitionId(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; }

        public bool Equals(FailureDefinitionId other) => !(other is null) && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as FailureDefinitionId);
        public override int GetHashCode() => Guid.GetHashCode();

        public static bool operator ==(FailureDefinitionId left, FailureDefinitionId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(FailureDefinitionId left, FailureDefinitionId right) => !(left == right);
    }
}
