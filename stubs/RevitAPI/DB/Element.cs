// Stand-in for the Revit API: an element of a document, with its parameters and stored entities.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Element : IDisposable
    {
        internal readonly List<Parameter> ParameterList = new List<Parameter>();
        internal readonly Dictionary<Guid, Entity> Entities = new Dictionary<Guid, Entity>();

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; } = Guid.NewGuid().ToString();
        public virtual string Name { get; set; } = "";
        public Category Category { get; internal set; }
        public Location Location { get; internal set; }
        public ElementId AssemblyInstanceId { get; internal set; } = ElementId.InvalidElementId;

        /// <summary>The element's type (ElementType), or InvalidElementId.</summary>
        internal ElementId TypeId { get; set; } = ElementId.InvalidElementId;

        /// <summary>The element's extent in model coordinates, when it has one.</summary>
        internal BoundingBoxXYZ Extent { get; set; }

        /// <summary>The element this one is hosted by or drawn in (a host wall, an owner view).</summary>
        internal ElementId OwnerId { get; set; } = ElementId.InvalidElementId;

        public ElementId GetTypeId() => TypeId;

        public ElementId ChangeTypeId(ElementId typeId)
        {
            TypeId = typeId;
            return Id;
        }

        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            ParameterList.FirstOrDefault(p => p.BuiltInParameter == parameterId && parameterId != BuiltInParameter.INVALID);

        public Parameter LookupParameter(string name) => ParameterList.FirstOrDefault(p => p.Definition.Name == name);

        public Parameter get_Parameter(Guid guid) => ParameterList.FirstOrDefault(p => p.GUID == guid);

        /// <summary>Adds (or returns) the parameter of this name.</summary>
        internal Parameter AddParameter(string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID, Guid guid = default, ForgeTypeId dataType = null)
        {
            Parameter existing = builtIn != BuiltInParameter.INVALID ? get_Parameter(builtIn) : LookupParameter(name);
            if (existing != null) return existing;
            var parameter = new Parameter(this, name, storageType, builtIn, guid, dataType);
            ParameterList.Add(parameter);
            return parameter;
        }

        public IList<Parameter> GetOrderedParameters() => ParameterList.ToList();

        public Entity GetEntity(Schema schema) =>
            Entities.TryGetValue(schema.GUID, out Entity entity) ? entity.Copy() : new Entity();

        public void SetEntity(Entity entity) => Entities[entity.SchemaGUID] = entity.Copy();

        public BoundingBoxXYZ get_BoundingBox(View view) =>
            Extent == null ? null : new BoundingBoxXYZ { Min = Extent.Min, Max = Extent.Max };

        /// <summary>Elements that belong to this one (hosted, owned, in its assembly) passing the filter.</summary>
        public IList<ElementId> GetDependentElements(ElementFilter filter) =>
            Document.Elements.Where(e => e.OwnerId == Id || e.AssemblyInstanceId == Id)
                .Where(e => filter == null || filter.PassesElement(e)).Select(e => e.Id).ToList();

        /// <summary>The face of this element's box that the reference names.</summary>
        public GeometryObject GetGeometryObjectFromReference(Reference reference) =>
            Extent == null || reference.FaceIndex < 0 ? null : Solid.FromBox(Extent).WithReferences(this).Faces.get_Item(reference.FaceIndex);

        /// <summary>The element's geometry: the solid of its box (faces referenced when asked), or null without a box.</summary>
        public GeometryElement get_Geometry(Options options) =>
            Extent == null ? null : new GeometryElement(new GeometryObject[] { options.ComputeReferences ? Solid.FromBox(Extent).WithReferences(this) : Solid.FromBox(Extent) });

        public void Dispose()
        {
        }

        /// <summary>The level the element stands on, or InvalidElementId.</summary>
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
    }
}
