namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes
{
    /// <summary>
    /// A member type as a layered (opening) configuration stores it.
    /// </summary>
    public class SerializedType : CommonTypeInfoBase
    {
        /// <summary>
        /// Takes the other type's names, id and size.
        /// </summary>
        public void CopyTypeFields(SerializedType other)
        {
            TypeName = other.TypeName;
            TypeFamilyName = other.TypeFamilyName;
            TypeUID = other.TypeUID;
            Width = other.Width;
            Depth = other.Depth;
        }

        public CommonTypeInfoBase ToCommonTypeInfoBase()
        {
            return new CommonTypeInfoBase { TypeName = TypeName, TypeFamilyName = TypeFamilyName, TypeUID = TypeUID, Width = Width, Depth = Depth };
        }
    }
}
