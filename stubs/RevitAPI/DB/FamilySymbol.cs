// Stand-in for the Revit API: a type of a loadable family.
namespace Autodesk.Revit.DB
{
    public class FamilySymbol : ElementType
    {
        internal ElementId FamilyId { get; set; } = ElementId.InvalidElementId;

        public Family Family => Document?.GetElement(FamilyId) as Family;

        public override string FamilyName
        {
            get => Family?.Name ?? base.FamilyName;
            internal set => base.FamilyName = value;
        }
    }
}
