// Stand-in for the Revit API: sets up a field while its schema is being built.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class FieldBuilder
    {
        private readonly Field _field;

        internal FieldBuilder(Field field)
        {
            _field = field;
        }

        public FieldBuilder SetDocumentation(string documentation)
        {
            _field.Documentation = documentation;
            return this;
        }
    }
}
