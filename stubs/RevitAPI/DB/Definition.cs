// Stand-in for the Revit API: the definition of a parameter: its name, data type and group.
namespace Autodesk.Revit.DB
{
    public class Definition
    {
        private readonly ForgeTypeId _dataType;

        internal Definition(string name, ForgeTypeId dataType)
        {
            Name = name;
            _dataType = dataType;
        }

        public string Name { get; }

        public ForgeTypeId GetDataType() => _dataType;

        /// <summary>The group the parameter is shown under (from the model file's group attribute).</summary>
        internal ForgeTypeId Group { get; set; }

        public ForgeTypeId GetGroupTypeId() => Group ?? new ForgeTypeId("");
    }
}
