// Stand-in for the Revit API: the data types of parameters (ids are the stand-in's own).
namespace Autodesk.Revit.DB
{
    public static class SpecTypeId
    {
        public static ForgeTypeId Length { get; } = new ForgeTypeId("spec:Length");
        public static ForgeTypeId Angle { get; } = new ForgeTypeId("spec:Angle");
        public static ForgeTypeId Number { get; } = new ForgeTypeId("spec:Number");

        public static class String
        {
            public static ForgeTypeId Text { get; } = new ForgeTypeId("spec:Text");
        }

        public static class Boolean
        {
            public static ForgeTypeId YesNo { get; } = new ForgeTypeId("spec:YesNo");
        }
    }
}
