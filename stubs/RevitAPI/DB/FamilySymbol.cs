// Stand-in for the Revit API: a type of a loadable family. Its size (width along the hand,
// depth along the facing, height up) and the parameters its instances carry come from the model file.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilySymbol : ElementType
    {
        internal ElementId FamilyId { get; set; } = ElementId.InvalidElementId;

        /// <summary>Width, depth and height of an instance's box, or null for no box.</summary>
        internal XYZ Size { get; set; }

        /// <summary>Parameters given to each new instance, with their starting values.</summary>
        internal List<Parameter> InstanceParameters { get; } = new List<Parameter>();

        public Family Family => Document?.GetElement(FamilyId) as Family;

        /// <summary>A type must be activated before instances of it are placed.</summary>
        public bool IsActive { get; private set; }

        public void Activate()
        {
            IsActive = true;
        }

        public override string FamilyName
        {
            get => Family?.Name ?? base.FamilyName;
            internal set => base.FamilyName = value;
        }

        internal void AddInstanceParameters(Element instance)
        {
            foreach (Parameter template in InstanceParameters) template.CopyTo(instance);
        }

        /// <summary>The model box of an instance placed with the transform (centred on its origin in plan).</summary>
        internal BoundingBoxXYZ ExtentAt(Transform placement)
        {
            if (Size == null) return null;
            var outline = new Outline(placement.Origin, placement.Origin);
            foreach (double x in new[] { -Size.X / 2, Size.X / 2 })
            foreach (double y in new[] { -Size.Y / 2, Size.Y / 2 })
            foreach (double z in new[] { 0, Size.Z })
                outline.AddPoint(placement.OfPoint(new XYZ(x, y, z)));
            return new BoundingBoxXYZ { Min = outline.MinimumPoint, Max = outline.MaximumPoint };
        }

        internal override void CopyTypeDataTo(ElementType copy)
        {
            var symbol = (FamilySymbol)copy;
            symbol.FamilyId = FamilyId;
            symbol.Size = Size;
            foreach (Parameter template in InstanceParameters) symbol.InstanceParameters.Add(template);
        }
    }
}
