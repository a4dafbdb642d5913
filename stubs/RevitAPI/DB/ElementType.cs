// Stand-in for the Revit API: a type (wall type, family symbol, view type ...) that instances use.
using System.Drawing;

namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public virtual string FamilyName { get; internal set; } = "";

        /// <summary>The stand-in keeps no preview images.</summary>
        public Bitmap GetPreviewImage(Size size) => null;

        /// <summary>A new type of the same kind and family with this name and a copy of the parameters.</summary>
        public ElementType Duplicate(string name)
        {
            var copy = (ElementType)System.Activator.CreateInstance(GetType(), true);
            copy.Name = name;
            copy.Category = Category;
            copy.FamilyName = FamilyName;
            CopyTypeDataTo(copy);
            Document.AddElement(copy);
            foreach (Parameter parameter in ParameterList) parameter.CopyTo(copy);
            return copy;
        }

        /// <summary>What a derived type keeps beyond its parameters (a family symbol's family and size).</summary>
        internal virtual void CopyTypeDataTo(ElementType copy)
        {
        }
    }
}
