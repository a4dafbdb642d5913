// Stand-in for the Revit API: Document.Create, which adds new elements to the document.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly DB.Document _document;

        internal Document(DB.Document document)
        {
            _document = document;
        }

        /// <summary>A dimension along the line through the references, drawn in the view.</summary>
        public Dimension NewDimension(View view, Line line, ReferenceArray references) => NewDimension(view, line, references, null);

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            var dimension = new Dimension(line, references) { OwnerId = view.Id };
            if (dimensionType != null) dimension.TypeId = dimensionType.Id;
            return _document.AddElement(dimension);
        }

        /// <summary>An unhosted instance at the point, axes of the model.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType) =>
            Place(symbol, location, Transform.Identity, null, null);

        /// <summary>An instance hosted by the element; in a wall it faces along the wall's normal.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            Transform axes = Transform.Identity;
            if (host?.Location is LocationCurve wallLine && wallLine.Curve is Line line)
            {
                axes.BasisX = line.Direction;
                axes.BasisY = XYZ.BasisZ.CrossProduct(line.Direction).Normalize();
            }
            FamilyInstance instance = Place(symbol, location, axes, host, null);
            if (host is MEPCurve curve && MEPModel.HasConnectors(instance)) BreakAt(curve, instance);
            return instance;
        }

        /// <summary>
        /// An accessory or fitting placed on an MEP curve breaks it, as in Revit: the curve keeps
        /// the part before the accessory's first connector and a copy of it takes the part after
        /// its second, so both meet its connectors.
        /// </summary>
        private void BreakAt(MEPCurve curve, FamilyInstance instance)
        {
            if (!(curve.Location is LocationCurve location) || !(location.Curve is Line line)) return;
            XYZ start = line.GetEndPoint(0), end = line.GetEndPoint(1), direction = line.Direction;
            List<XYZ> ends = instance.MEPModel.ConnectorManager.Connectors.Cast<Connector>()
                .Select(c => start + direction * (c.Origin - start).DotProduct(direction))
                .OrderBy(p => (p - start).DotProduct(direction)).ToList();
            if (ends.Count != 2 || (ends[0] - start).DotProduct(direction) < 1e-6 || (end - ends[1]).DotProduct(direction) < 1e-6) return;
            var rest = (MEPCurve)System.Activator.CreateInstance(curve.GetType(), true);
            rest.Name = curve.Name;
            rest.Category = curve.Category;
            rest.TypeId = curve.TypeId;
            foreach (Parameter parameter in curve.ParameterList) parameter.CopyTo(rest);
            rest.Location = new LocationCurve(Line.CreateBound(ends[1], end));
            location.Curve = Line.CreateBound(start, ends[0]);
            _document.AddElement(rest);
        }

        /// <summary>An instance on the referenced face: Z along the face normal, X along the reference direction.</summary>
        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            Element host = _document.GetElement(reference);
            var face = host?.GetGeometryObjectFromReference(reference) as Face;
            return Place(symbol, location, FaceAxes(face, referenceDirection), host, reference);
        }

        public FamilyInstance NewFamilyInstance(Face face, XYZ location, XYZ referenceDirection, FamilySymbol symbol) =>
            Place(symbol, location, FaceAxes(face, referenceDirection), face.Reference == null ? null : _document.GetElement(face.Reference), face.Reference);

        private static Transform FaceAxes(Face face, XYZ referenceDirection)
        {
            Transform axes = Transform.Identity;
            if (face is PlanarFace planar)
            {
                XYZ x = referenceDirection == null || referenceDirection.GetLength() < 1e-9 ? planar.XVector : referenceDirection.Normalize();
                axes.BasisZ = planar.FaceNormal;
                axes.BasisX = x;
                axes.BasisY = planar.FaceNormal.CrossProduct(x).Normalize();
            }
            return axes;
        }

        /// <summary>
        /// A member along the curve (a beam, a brace, a stud): X along the curve, Y horizontal
        /// across it (world X for a vertical curve); its box is the symbol's width and depth
        /// around the curve.
        /// </summary>
        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            XYZ start = curve.GetEndPoint(0), end = curve.GetEndPoint(1);
            Transform axes = Transform.Identity;
            axes.Origin = start;
            axes.BasisX = (end - start).Normalize();
            XYZ across = XYZ.BasisZ.CrossProduct(axes.BasisX);
            axes.BasisY = across.GetLength() < 1e-9 ? XYZ.BasisX : across.Normalize();
            axes.BasisZ = axes.BasisX.CrossProduct(axes.BasisY);
            var instance = new FamilyInstance
            {
                Name = symbol.Name,
                TypeId = symbol.Id,
                Category = symbol.Category,
                Location = new LocationCurve(curve),
                Placement = axes,
                LevelId = level?.Id ?? ElementId.InvalidElementId,
            };
            symbol.AddInstanceParameters(instance);
            _document.AddElement(instance);
            if (symbol.Size != null)
            {
                var outline = new Outline(start, start);
                foreach (XYZ point in new[] { start, end })
                foreach (double y in new[] { -symbol.Size.X / 2, symbol.Size.X / 2 })
                foreach (double z in new[] { -symbol.Size.Y / 2, symbol.Size.Y / 2 })
                    outline.AddPoint(point + axes.BasisY * y + axes.BasisZ * z);
                instance.Extent = new BoundingBoxXYZ { Min = outline.MinimumPoint, Max = outline.MaximumPoint };
            }
            return instance;
        }

        private FamilyInstance Place(FamilySymbol symbol, XYZ location, Transform axes, Element host, Reference hostFace)
        {
            var instance = new FamilyInstance
            {
                Name = symbol.Name,
                TypeId = symbol.Id,
                Category = symbol.Category,
                Location = new LocationPoint(location),
                Placement = axes,
                HostFace = hostFace,
                OwnerId = host?.Id ?? ElementId.InvalidElementId,
            };
            symbol.AddInstanceParameters(instance);
            _document.AddElement(instance);
            instance.Extent = symbol.ExtentAt(instance.GetTransform());
            return instance;
        }
    }
}
