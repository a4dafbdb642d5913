using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace EvmeVik.ElementUtils.CreateElementUtils
{
    /// <summary>
    /// Places family instances: at a point, in a host at a point, or on a face.
    /// </summary>
    public static class CreateFamilyInstanceUtils
    {
        public static FamilyInstance NewFamilyInstance(Document document, XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            return document.Create.NewFamilyInstance(location, symbol, structuralType);
        }

        public static FamilyInstance NewFamilyInstance(Document document, XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            return document.Create.NewFamilyInstance(location, symbol, host, level, structuralType);
        }

        /// <summary>
        /// On the referenced face, its X along the reference direction.
        /// </summary>
        public static FamilyInstance NewFamilyInstance(Document document, Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            return document.Create.NewFamilyInstance(reference, location, referenceDirection, symbol);
        }

        public static FamilyInstance NewFamilyInstance(Document document, Face face, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            return document.Create.NewFamilyInstance(face, location, referenceDirection, symbol);
        }
    }
}
