using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// What the framing stores on one of its members: the opening it was framed for, if any.
    /// </summary>
    public class StudInfo
    {
        private static readonly Guid SchemaGuid = new Guid("8c3e2f61-54a7-4d0b-b9e1-2a6f0d7c9b14");

        /// <summary>
        /// True when the member was framed for an opening (its stud info names the opening).
        /// </summary>
        public static bool StudInfoHasOpeningData(Element element)
        {
            Schema schema = Schema.Lookup(SchemaGuid);
            Entity entity = schema == null ? null : element?.GetEntity(schema);
            return entity != null && entity.IsValid() && !string.IsNullOrEmpty(entity.Get<string>("OpeningUid"));
        }
    }
}
