// Stand-in for the Revit API: a type (wall type, family symbol, view type ...) that instances use.
using System.Drawing;

namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public virtual string FamilyName { get; internal set; } = "";

        /// <summary>The stand-in keeps no preview images.</summary>
        public Bitmap GetPreviewImage(Size size) => null;
    }
}
