// Stand-in for the Revit API: the groups parameters are shown under (ids are the stand-in's own).
namespace Autodesk.Revit.DB
{
    public static class GroupTypeId
    {
        public static ForgeTypeId IdentityData { get; } = new ForgeTypeId("group:IdentityData");
        public static ForgeTypeId Insulation { get; } = new ForgeTypeId("group:Insulation");
        public static ForgeTypeId Construction { get; } = new ForgeTypeId("group:Construction");
        public static ForgeTypeId AdskModelProperties { get; } = new ForgeTypeId("group:AdskModelProperties");
    }
}
