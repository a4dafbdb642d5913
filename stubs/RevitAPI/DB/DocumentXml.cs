// Stand-in for the Revit API (its own model file): a document is read from and written to a plain
// XML file. <model title units> holds one <schema guid name> per schema its entities use, with a
// <field name type key> per field (value type and, for maps, key type, as full type names), then one
// <element class id name uid category type owner assembly>
// per element, with optional <point at hand facing>, <curve from to>, <box min max>, <param name
// builtin guid storage spec instance readonly group>value</param>, <entity schema><field name>...</field>
// </entity> and, for dimensions, <line from to> and <ref element face>. Levels take elevation, wall
// types kind, family symbols family and size ("width depth height"), views viewType, active, scale,
// viewDirection, right, up and origin, with <crop min max origin x y z> (the crop box in its transform),
// text notes text, tags the id of the element they tag, link instances the model file they link,
// instances placed on a face that face (hostFace "element face linkedElement"). An element without a
// uid gets "title-id" (the model's title in lower case, as UniqueIds are, and the id in 8 hex digits) as its UniqueId, the same at every load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        // Only the DB namespaces are looked at: the UI types name WPF, which Mono does not have.
        private static readonly Dictionary<string, Type> ElementClasses = typeof(Element).Assembly.GetTypes()
            .Where(t => t.Namespace != null && t.Namespace.StartsWith("Autodesk.Revit.DB"))
            .Where(t => typeof(Element).IsAssignableFrom(t) && !t.IsAbstract).ToDictionary(t => t.Name);

        internal static Document Load(string path, Application application)
        {
            XElement model = XDocument.Load(path).Root;
            var document = new Document
            {
                Application = application,
                PathName = path,
                Title = (string)model.Attribute("title") ?? "Model",
            };
            if (model.Attribute("units") != null) document.DisplayUnitSystem = (DisplayUnit)Enum.Parse(typeof(DisplayUnit), (string)model.Attribute("units"));
            // As in Revit, a schema stored in the model is known once the model is open.
            foreach (XElement node in model.Elements("schema").Where(n => Schema.Lookup(new Guid((string)n.Attribute("guid"))) == null))
                Schema.Register(new Schema(new Guid((string)node.Attribute("guid")), (string)node.Attribute("name"), node.Elements("field")
                    .Select(f => new Field((string)f.Attribute("name"), TypeOf((string)f.Attribute("key")), TypeOf((string)f.Attribute("type")))).ToList()));
            foreach (XElement node in model.Elements("element"))
            {
                Element element = Read(node);
                // As in Revit, an element keeps its UniqueId: one the file doesn't give is the same at every load.
                if (node.Attribute("uid") == null) element.UniqueId = document.Title.ToLowerInvariant() + "-" + element.Id.IntegerValue.ToString("x8");
                document.AddElement(element);
            }
            // A linked model: link="file" names its model file, beside this one.
            foreach (XElement node in model.Elements("element").Where(n => n.Attribute("link") != null))
                ((RevitLinkInstance)document.GetElement(IdOf(node, "id"))).LinkDocument =
                    Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path) ?? "", (string)node.Attribute("link")), application);
            foreach (FamilyInstance instance in document.Elements.OfType<FamilyInstance>().Where(i => i.Extent == null && i.Symbol != null))
                instance.Extent = instance.Symbol.ExtentAt(instance.GetTransform());
            // Revit gives null for ActiveView when a document is not open in the user interface,
            // as with a linked model, but this stub sets a view for every loaded model, linked
            // ones too. It takes the view marked active, or else the first view, and gives null
            // only when there are no views.
            document.ActiveView = document.Elements.OfType<View>().FirstOrDefault(v => v.IsActiveInFile) ?? document.Elements.OfType<View>().FirstOrDefault();
            return document;
        }

        internal void Save(string path)
        {
            var model = new XElement("model", new XAttribute("title", Title), new XAttribute("units", DisplayUnitSystem));
            foreach (Schema schema in Elements.SelectMany(e => e.Entities.Keys).Distinct().Select(Schema.Lookup).Where(s => s != null))
                model.Add(new XElement("schema", new XAttribute("guid", schema.GUID), new XAttribute("name", schema.SchemaName ?? ""), schema.Fields.Select(f =>
                    new XElement("field", new XAttribute("name", f.FieldName), new XAttribute("type", f.ValueType.FullName), f.KeyType == null ? null : new XAttribute("key", f.KeyType.FullName)))));
            foreach (Element element in Elements) model.Add(Write(element));
            new XDocument(model).Save(path);
        }

        private static Element Read(XElement node)
        {
            string className = (string)node.Attribute("class");
            if (!ElementClasses.TryGetValue(className, out Type type)) throw new FormatException("Unknown element class " + className);
            var element = (Element)Activator.CreateInstance(type, true);
            element.Id = new ElementId((int)node.Attribute("id"));
            element.Name = (string)node.Attribute("name") ?? "";
            element.UniqueId = (string)node.Attribute("uid") ?? element.UniqueId;
            if (node.Attribute("category") != null) element.Category = Category.Of((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)node.Attribute("category")));
            element.TypeId = IdOf(node, "type");
            element.OwnerId = IdOf(node, "owner");
            element.LevelId = IdOf(node, "level");
            element.AssemblyInstanceId = IdOf(node, "assembly");
            if (node.Element("box") is XElement box) element.Extent = new BoundingBoxXYZ { Min = Point(box, "min"), Max = Point(box, "max") };
            if (node.Element("curve") is XElement curve) element.Location = new LocationCurve(Line.CreateBound(Point(curve, "from"), Point(curve, "to")));
            if (node.Element("point") is XElement point)
            {
                element.Location = new LocationPoint(Point(point, "at"));
                if (element is Instance instance && point.Attribute("hand") != null)
                {
                    instance.Placement.BasisX = Point(point, "hand").Normalize();
                    instance.Placement.BasisY = Point(point, "facing").Normalize();
                    instance.Placement.BasisZ = instance.Placement.BasisX.CrossProduct(instance.Placement.BasisY);
                }
            }
            foreach (XElement parameter in node.Elements("param"))
            {
                Parameter read = ReadParameter(parameter, (string)parameter.Attribute("instance") == "true" ? new Element() : element);
                if (element is FamilySymbol owner && (string)parameter.Attribute("instance") == "true") owner.InstanceParameters.Add(read);
            }
            foreach (XElement stored in node.Elements("entity"))
            {
                var entity = new Entity(new Guid((string)stored.Attribute("schema")));
                foreach (XElement field in stored.Elements("field")) entity.Values[(string)field.Attribute("name")] = field;
                element.Entities[entity.SchemaGUID] = entity;
            }
            switch (element)
            {
                case Level level:
                    level.Elevation = Number(node, "elevation");
                    break;
                case WallType wallType when node.Attribute("kind") != null:
                    wallType.Kind = (WallKind)Enum.Parse(typeof(WallKind), (string)node.Attribute("kind"));
                    break;
                case FamilySymbol symbol:
                    symbol.FamilyId = IdOf(node, "family");
                    if (node.Attribute("size") != null) symbol.Size = Point(node, "size");
                    break;
                case View view:
                    if (node.Attribute("viewType") != null) view.ViewType = (ViewType)Enum.Parse(typeof(ViewType), (string)node.Attribute("viewType"));
                    view.IsActiveInFile = (string)node.Attribute("active") == "true";
                    if (node.Attribute("scale") != null) view.Scale = (int)node.Attribute("scale");
                    if (node.Attribute("viewDirection") != null) view.ViewDirection = Point(node, "viewDirection");
                    if (node.Attribute("right") != null) view.RightDirection = Point(node, "right");
                    if (node.Attribute("up") != null) view.UpDirection = Point(node, "up");
                    if (node.Attribute("origin") != null) view.Origin = Point(node, "origin");
                    if (node.Element("crop") is XElement crop)
                        view.CropBox = new BoundingBoxXYZ { Min = Point(crop, "min"), Max = Point(crop, "max"),
                            Transform = { Origin = Point(crop, "origin"), BasisX = Point(crop, "x"), BasisY = Point(crop, "y"), BasisZ = Point(crop, "z") } };
                    break;
                case TextNote note:
                    note.Text = (string)node.Attribute("text") ?? "";
                    break;
                case IndependentTag tag:
                    tag.TaggedLocalElementId = IdOf(node, "tagged");
                    break;
                case FamilyInstance instance when node.Attribute("hostFace") != null:
                    int[] face = ((string)node.Attribute("hostFace")).Split(' ').Select(int.Parse).ToArray();
                    instance.HostFace = new Reference(new ElementId(face[0]), null, face[1], new ElementId(face[2]));
                    break;
                case Dimension dimension:
                    XElement line = node.Element("line");
                    dimension.Curve = Line.CreateBound(Point(line, "from"), Point(line, "to"));
                    foreach (XElement reference in node.Elements("ref"))
                        dimension.References.Append(new Reference(IdOf(reference, "element"), null, (int?)reference.Attribute("face") ?? -1, ElementId.InvalidElementId));
                    break;
            }
            return element;
        }

        private static Parameter ReadParameter(XElement node, Element owner)
        {
            var storage = (StorageType)Enum.Parse(typeof(StorageType), (string)node.Attribute("storage"));
            var builtIn = node.Attribute("builtin") == null ? BuiltInParameter.INVALID : (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)node.Attribute("builtin"));
            Guid guid = node.Attribute("guid") == null ? Guid.Empty : new Guid((string)node.Attribute("guid"));
            ForgeTypeId spec = node.Attribute("spec") == null ? null : new ForgeTypeId((string)node.Attribute("spec"));
            Parameter parameter = owner.AddParameter((string)node.Attribute("name") ?? builtIn.ToString(), storage, builtIn, guid, spec);
            string text = node.Value;
            switch (storage)
            {
                case StorageType.Double: parameter.Store(double.Parse(text, CultureInfo.InvariantCulture)); break;
                case StorageType.Integer: parameter.Store(int.Parse(text, CultureInfo.InvariantCulture)); break;
                case StorageType.ElementId: parameter.Store(new ElementId(int.Parse(text, CultureInfo.InvariantCulture))); break;
                case StorageType.String: parameter.Store(text); break;
            }
            parameter.IsReadOnly = (string)node.Attribute("readonly") == "true";
            if (node.Attribute("group") != null) parameter.Definition.Group = new ForgeTypeId((string)node.Attribute("group"));
            return parameter;
        }

        private static XElement Write(Element element)
        {
            var node = new XElement("element", new XAttribute("class", element.GetType().Name), new XAttribute("id", element.Id.IntegerValue),
                new XAttribute("name", element.Name ?? ""), new XAttribute("uid", element.UniqueId));
            if (element.Category != null) node.Add(new XAttribute("category", (BuiltInCategory)element.Category.Id.IntegerValue));
            AddId(node, "type", element.TypeId);
            AddId(node, "owner", element.OwnerId);
            AddId(node, "level", element.LevelId);
            AddId(node, "assembly", element.AssemblyInstanceId);
            switch (element)
            {
                case Level level:
                    node.Add(new XAttribute("elevation", Text(level.Elevation)));
                    break;
                case WallType wallType:
                    node.Add(new XAttribute("kind", wallType.Kind));
                    break;
                case FamilySymbol symbol:
                    AddId(node, "family", symbol.FamilyId);
                    if (symbol.Size != null) node.Add(new XAttribute("size", Text(symbol.Size)));
                    break;
                case View view:
                    node.Add(new XAttribute("viewType", view.ViewType));
                    if (view.Document?.ActiveView == view) node.Add(new XAttribute("active", "true"));
                    node.Add(new XAttribute("scale", view.Scale));
                    node.Add(new XAttribute("viewDirection", Text(view.ViewDirection)), new XAttribute("right", Text(view.RightDirection)),
                        new XAttribute("up", Text(view.UpDirection)), new XAttribute("origin", Text(view.Origin)));
                    Transform axes = view.CropBox.Transform;
                    node.Add(new XElement("crop", new XAttribute("min", Text(view.CropBox.Min)), new XAttribute("max", Text(view.CropBox.Max)),
                        new XAttribute("origin", Text(axes.Origin)), new XAttribute("x", Text(axes.BasisX)), new XAttribute("y", Text(axes.BasisY)), new XAttribute("z", Text(axes.BasisZ))));
                    break;
                case TextNote note:
                    node.Add(new XAttribute("text", note.Text));
                    break;
                case IndependentTag tag:
                    AddId(node, "tagged", tag.TaggedLocalElementId);
                    break;
                case FamilyInstance instance when instance.HostFace != null:
                    node.Add(new XAttribute("hostFace", instance.HostFace.ElementId.IntegerValue + " " + instance.HostFace.FaceIndex + " " + instance.HostFace.LinkedElementId.IntegerValue));
                    break;
                case RevitLinkInstance link when link.LinkDocument != null:
                    node.Add(new XAttribute("link", System.IO.Path.GetFileName(link.LinkDocument.PathName)));
                    break;
                case Dimension dimension:
                    node.Add(new XElement("line", new XAttribute("from", Text(dimension.Curve.GetEndPoint(0))), new XAttribute("to", Text(dimension.Curve.GetEndPoint(1)))));
                    foreach (Reference reference in dimension.References)
                        node.Add(new XElement("ref", new XAttribute("element", reference.ElementId.IntegerValue), new XAttribute("face", reference.FaceIndex)));
                    break;
            }
            if (element.Location is LocationPoint point)
            {
                var at = new XElement("point", new XAttribute("at", Text(point.Point)));
                if (element is Instance instance)
                    at.Add(new XAttribute("hand", Text(instance.Placement.BasisX)), new XAttribute("facing", Text(instance.Placement.BasisY)));
                node.Add(at);
            }
            if (element.Location is LocationCurve curve)
                node.Add(new XElement("curve", new XAttribute("from", Text(curve.Curve.GetEndPoint(0))), new XAttribute("to", Text(curve.Curve.GetEndPoint(1)))));
            if (element.Extent != null) node.Add(new XElement("box", new XAttribute("min", Text(element.Extent.Min)), new XAttribute("max", Text(element.Extent.Max))));
            foreach (Parameter parameter in element.ParameterList) node.Add(WriteParameter(parameter, false));
            if (element is FamilySymbol owner)
                foreach (Parameter parameter in owner.InstanceParameters) node.Add(WriteParameter(parameter, true));
            foreach (Entity entity in element.Entities.Values)
                node.Add(new XElement("entity", new XAttribute("schema", entity.SchemaGUID),
                    entity.Values.Select(v => EntityValues.Write(v.Key, v.Value))));
            return node;
        }

        private static XElement WriteParameter(Parameter parameter, bool instance)
        {
            var node = new XElement("param", new XAttribute("name", parameter.Definition.Name), new XAttribute("storage", parameter.StorageType));
            if (parameter.BuiltInParameter != BuiltInParameter.INVALID) node.Add(new XAttribute("builtin", parameter.BuiltInParameter));
            if (parameter.GUID != Guid.Empty) node.Add(new XAttribute("guid", parameter.GUID));
            if (parameter.Definition.GetDataType().TypeId != "") node.Add(new XAttribute("spec", parameter.Definition.GetDataType().TypeId));
            if (instance) node.Add(new XAttribute("instance", "true"));
            if (parameter.IsReadOnly) node.Add(new XAttribute("readonly", "true"));
            if (parameter.Definition.Group != null) node.Add(new XAttribute("group", parameter.Definition.Group.TypeId));
            switch (parameter.StorageType)
            {
                case StorageType.Double: node.Value = Text(parameter.AsDouble()); break;
                case StorageType.Integer: node.Value = parameter.AsInteger().ToString(CultureInfo.InvariantCulture); break;
                case StorageType.ElementId: node.Value = parameter.AsElementId().IntegerValue.ToString(CultureInfo.InvariantCulture); break;
                case StorageType.String: node.Value = parameter.AsString() ?? ""; break;
            }
            return node;
        }

        private static ElementId IdOf(XElement node, string attribute) =>
            node.Attribute(attribute) == null ? ElementId.InvalidElementId : new ElementId((int)node.Attribute(attribute));

        private static void AddId(XElement node, string attribute, ElementId id)
        {
            if (id != ElementId.InvalidElementId) node.Add(new XAttribute(attribute, id.IntegerValue));
        }

        private static Type TypeOf(string name) => name == null ? null : Type.GetType(name) ?? typeof(Element).Assembly.GetType(name);

        private static double Number(XElement node, string attribute) =>
            double.Parse((string)node.Attribute(attribute), CultureInfo.InvariantCulture);

        private static XYZ Point(XElement node, string attribute)
        {
            double[] xyz = ((string)node.Attribute(attribute)).Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(xyz[0], xyz[1], xyz[2]);
        }

        private static string Text(double value) => value.ToString("R", CultureInfo.InvariantCulture);

        private static string Text(XYZ point) => Text(point.X) + " " + Text(point.Y) + " " + Text(point.Z);
    }
}
