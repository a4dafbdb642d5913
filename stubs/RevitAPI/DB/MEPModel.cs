// Stand-in for the Revit API: the MEP part of a family instance. Duct accessories and MEP fittings
// have two connectors at the ends of their width along the hand (the flow runs along X), Z
// pointing out of the element; other family instances have none.
namespace Autodesk.Revit.DB
{
    public class MEPModel
    {
        private readonly FamilyInstance _owner;

        internal MEPModel(FamilyInstance owner)
        {
            _owner = owner;
        }

        public ConnectorManager ConnectorManager => new ConnectorManager(_owner);

        internal static bool HasConnectors(Element element) =>
            element is FamilyInstance && element.Category != null && (
                element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctAccessory ||
                element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting ||
                element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_PipeFitting ||
                element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_CableTrayFitting ||
                element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_ConduitFitting);
    }
}
