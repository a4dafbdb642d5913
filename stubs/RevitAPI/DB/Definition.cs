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
    }
}
