// Stand-in for the Revit API: the id of a spec, unit or parameter group.
using System;

namespace Autodesk.Revit.DB
{
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        /// <summary>
        /// The constructor is internal here, while Revit's ForgeTypeId can be created with public
        /// constructors.
        /// </summary>
        internal ForgeTypeId(string typeId)
        {
            TypeId = typeId ?? "";
        }

        public string TypeId { get; }

        public bool Equals(ForgeTypeId other) => !(other is null) && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();

        public static bool operator ==(ForgeTypeId left, ForgeTypeId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(ForgeTypeId left, ForgeTypeId right) => !(left == right);

        public override string ToString() => TypeId;
    }
}
