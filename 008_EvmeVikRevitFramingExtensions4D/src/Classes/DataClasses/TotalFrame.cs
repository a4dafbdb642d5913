using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FrameEnds.T;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Frame;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// The frame built on one layer of a host: its layer, the configuration it was built with
    /// and its members (studs, plates, noggings ...). The frames of a host are stored on the host.
    /// </summary>
    public class TotalFrame
    {
        private static readonly Guid SchemaGuid = new Guid("5b0f6a8e-3c1d-4e57-9a0b-7d2f8c41e6a3");

        public FrameLayerType LayerType { get; set; } = FrameLayerType.Frame;

        public string ConfigurationName { get; set; } = "";

        public List<ElementId> FrameBeamIds { get; set; } = new List<ElementId>();

        /// <summary>
        /// The configurations the frame's openings are framed with (each holding its custom joins).
        /// </summary>
        public List<object> FrameOpenings { get; set; } = new List<object>();

        /// <summary>
        /// The custom join the frame's studs are built as.
        /// </summary>
        public CustomConnectionBase StudBlock { get; set; }

        /// <summary>
        /// The host layer the frame is built on.
        /// </summary>
        public FrameLayerInfo LayerInfo { get; set; } = new FrameLayerInfo();

        public CommonWallFrameInfo CommonWallFrameInfo { get; set; } = new CommonWallFrameInfo();

        /// <summary>
        /// The configuration defaults the frame was built with.
        /// </summary>
        public DefaultConfig.DefaultFrameInfo DefaultFrameInfo { get; set; }

        public TJoinsManager TJoinsManger { get; set; } = new TJoinsManager();

        /// <summary>
        /// The left end (index 0) and the right end (index 1) of the frame.
        /// </summary>
        public List<EndFrameSegment> EndSegments { get; set; } = NewEndSegments();

        /// <summary>
        /// The segments of the bottom and the top plates, and the studs' places.
        /// </summary>
        public List<ProfileSegment> BottomPlateSegments { get; set; } = new List<ProfileSegment>();

        public List<ProfileSegment> TopPlateSegments { get; set; } = new List<ProfileSegment>();

        public List<VerticalFrameSegment> StudSegments { get; set; } = new List<VerticalFrameSegment>();

        private static List<EndFrameSegment> NewEndSegments()
        {
            return new List<EndFrameSegment> { new EndFrameSegment { Side = FrameSide.Left }, new EndFrameSegment { Side = FrameSide.Right } };
        }

        /// <summary>
        /// The bottom plate segments; with onlyFramed, those with a member on them.
        /// </summary>
        public List<ProfileSegment> GetBottomPlateSegments(bool onlyFramed)
        {
            return BottomPlateSegments.Where(x => !onlyFramed || x.ProfileCurve?.BeamUniqueIds.Any(id => !string.IsNullOrEmpty(id)) == true).ToList();
        }

        public List<ProfileSegment> GetTopPlateSegments()
        {
            return TopPlateSegments;
        }

        /// <summary>
        /// The studs' segments; with withJoins, the centre segments of the T joins as well.
        /// </summary>
        public List<VerticalFrameSegment> GetStudSegments(bool withJoins)
        {
            return withJoins
                ? StudSegments.Concat(TJoinsManger.TJoins.Select(x => x.CenterSegment).Where(x => x != null)).ToList()
                : StudSegments;
        }

        /// <summary>
        /// How far into the wall the members of the end at that side start: an end extended by
        /// its frame end offset starts that far out.
        /// </summary>
        public double GetSideOffset(FrameSide side)
        {
            var end = side == FrameSide.Right ? GetRightEndFrameSegment() : GetLeftEndFrameSegment();
            return -end.ConnectionConfig.FrameEndOffset;
        }

        /// <summary>
        /// The additional elements (extra noggings, studs, diagonals) added to the frame.
        /// </summary>
        public List<AdditionalElementCreateData> AdditionalElements { get; set; } = new List<AdditionalElementCreateData>();

        /// <summary>
        /// The thickness of the layer the frame is built on; 0 when it is not known.
        /// </summary>
        public double GetCurrentLayerWidth()
        {
            return double.TryParse(LayerInfo?.MainLayer?.Thickness, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double width) ? width : 0.0;
        }

        /// <summary>
        /// What the frame's layer is framed as: the frame (and a secondary one) as wood, the
        /// siding, batten and log layers as themselves; NONE for the others.
        /// </summary>
        public DefaultConfig.Config.ConfigurationType GetConfigurationType()
        {
            switch (LayerType)
            {
                case FrameLayerType.Frame:
                case FrameLayerType.SecondaryFrame:
                    return DefaultConfig.Config.ConfigurationType.Wood;
                case FrameLayerType.Siding:
                    return DefaultConfig.Config.ConfigurationType.Siding;
                case FrameLayerType.VerticalSiding:
                    return DefaultConfig.Config.ConfigurationType.VerticalSiding;
                case FrameLayerType.Batting:
                    return DefaultConfig.Config.ConfigurationType.Batting;
                case FrameLayerType.WoodLog:
                    return DefaultConfig.Config.ConfigurationType.WoodLog;
                default:
                    return DefaultConfig.Config.ConfigurationType.NONE;
            }
        }

        public EndFrameSegment GetLeftEndFrameSegment()
        {
            return EndSegments[0];
        }

        public EndFrameSegment GetRightEndFrameSegment()
        {
            return EndSegments[1];
        }

        /// <summary>
        /// The T join the stud was framed for; null when it belongs to none.
        /// </summary>
        public TJoinInfo FindTJoinByStud(string studUniqueId)
        {
            return TJoinsManger.TJoins.FirstOrDefault(x => x.StudUniqueIds.Contains(studUniqueId));
        }

        /// <summary>
        /// The frame end the stud was framed for and its index (0 left, 1 right); null and -1 when
        /// it belongs to neither end.
        /// </summary>
        public EndFrameSegment FindEndSegmentByStud(string studUniqueId, out int index)
        {
            index = EndSegments.FindIndex(x => x.StudUniqueIds.Contains(studUniqueId));
            return index < 0 ? null : EndSegments[index];
        }

        /// <summary>
        /// Cuts the studs standing between the bottom and the top plate back to the plates' faces:
        /// a stud starts on the bottom plate's top face and ends at the top plate's bottom face.
        /// Horizontal members are the plates; the lowest is the bottom plate, the highest the top.
        /// </summary>
        public void CopeBeamsBetweenTopAndBottom(Document doc)
        {
            var lines = GetAllFrameBeams(doc)
                .Where(x => (x.Location as LocationCurve)?.Curve is Line)
                .ToDictionary(x => x, x => (Line)((LocationCurve)x.Location).Curve);
            var plates = lines.Where(x => Math.Abs(x.Value.Direction.Z) < 1e-9).OrderBy(x => x.Value.GetEndPoint(0).Z).ToList();
            if (plates.Count < 2)
                return;

            var bottomFace = PlateZ(plates.First().Key, plates.First().Value, top: true);
            var topFace = PlateZ(plates.Last().Key, plates.Last().Value, top: false);
            foreach (var stud in lines.Where(x => Math.Abs(Math.Abs(x.Value.Direction.Z) - 1) < 1e-9))
            {
                var low = stud.Value.GetEndPoint(0).Z < stud.Value.GetEndPoint(1).Z ? stud.Value.GetEndPoint(0) : stud.Value.GetEndPoint(1);
                var high = low.IsAlmostEqualTo(stud.Value.GetEndPoint(0)) ? stud.Value.GetEndPoint(1) : stud.Value.GetEndPoint(0);
                var z0 = Math.Max(low.Z, bottomFace);
                var z1 = Math.Min(high.Z, topFace);
                if (z1 - z0 > 1e-9 && (z0 > low.Z + 1e-9 || z1 < high.Z - 1e-9))
                    ((LocationCurve)stud.Key.Location).Curve = Line.CreateBound(new XYZ(low.X, low.Y, z0), new XYZ(high.X, high.Y, z1));
            }
        }

        /// <summary>
        /// The plate's top or bottom face: from its bounding box, or its location line without one.
        /// </summary>
        private static double PlateZ(FamilyInstance plate, Line line, bool top)
        {
            var box = plate.get_BoundingBox(null);
            if (box == null)
                return line.GetEndPoint(0).Z;
            return top ? box.Max.Z : box.Min.Z;
        }

        public CustomConnectionBase GetStudBlock()
        {
            return StudBlock;
        }

        /// <summary>
        /// The members of the frame still in the document.
        /// </summary>
        public List<FamilyInstance> GetAllFrameBeams(Document doc)
        {
            return FrameBeamIds.Select(doc.GetElement).OfType<FamilyInstance>().ToList();
        }

        /// <summary>
        /// The frames stored on the host, one per framed layer; none for a host never framed.
        /// </summary>
        public static List<TotalFrame> ReadFrom(Element host)
        {
            var frames = new List<TotalFrame>();
            var entity = host?.GetEntity(GetSchema());
            if (entity == null || !entity.IsValid())
                return frames;

            var layers = entity.Get<IList<string>>("Layers");
            var configurations = entity.Get<IList<string>>("Configurations");
            var members = entity.Get<IList<string>>("Members");
            var layerInfos = entity.Get<IList<string>>("LayerInfos");
            var commonInfos = entity.Get<IList<string>>("CommonInfos");
            var tJoins = entity.Get<IList<string>>("TJoins");
            var endSegments = entity.Get<IList<string>>("EndSegments");
            var bottomPlates = entity.Get<IList<string>>("BottomPlates");
            var topPlates = entity.Get<IList<string>>("TopPlates");
            var studs = entity.Get<IList<string>>("Studs");
            var additionalElements = entity.Get<IList<string>>("AdditionalElements");
            for (int i = 0; i < layers.Count; i++)
            {
                frames.Add(new TotalFrame
                {
                    LayerType = (FrameLayerType)Enum.Parse(typeof(FrameLayerType), layers[i]),
                    ConfigurationName = i < configurations.Count ? configurations[i] : "",
                    FrameBeamIds = i < members.Count
                        ? members[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new ElementId(int.Parse(x))).ToList()
                        : new List<ElementId>(),
                    LayerInfo = FromXml(layerInfos, i, new FrameLayerInfo()),
                    CommonWallFrameInfo = FromXml(commonInfos, i, new CommonWallFrameInfo()),
                    TJoinsManger = FromXml(tJoins, i, new TJoinsManager()),
                    EndSegments = FromXml(endSegments, i, NewEndSegments()),
                    BottomPlateSegments = FromXml(bottomPlates, i, new List<ProfileSegment>()),
                    TopPlateSegments = FromXml(topPlates, i, new List<ProfileSegment>()),
                    StudSegments = FromXml(studs, i, new List<VerticalFrameSegment>()),
                    AdditionalElements = FromXml(additionalElements, i, new List<AdditionalElementCreateData>()),
                });
            }
            return frames;
        }

        /// <summary>
        /// Stores the frame on its host, built on the given host layer.
        /// </summary>
        public void PersistOn(FramingHost host, HostObjectLayerInfo mainLayer)
        {
            LayerInfo.MainLayer = mainLayer;
            PersistOn(host.DirectFrameHost);
        }

        /// <summary>
        /// Stores the frame on the host, replacing the frame stored there for the same layer.
        /// </summary>
        public void PersistOn(Element host)
        {
            var frames = ReadFrom(host);
            frames.RemoveAll(x => x.LayerType == LayerType);
            frames.Add(this);

            var entity = new Entity(GetSchema());
            entity.Set<IList<string>>("Layers", frames.Select(x => x.LayerType.ToString()).ToList());
            entity.Set<IList<string>>("Configurations", frames.Select(x => x.ConfigurationName ?? "").ToList());
            entity.Set<IList<string>>("Members", frames.Select(x => string.Join(" ", x.FrameBeamIds.Select(id => id.IntegerValue))).ToList());
            entity.Set<IList<string>>("LayerInfos", frames.Select(x => ToXml(x.LayerInfo)).ToList());
            entity.Set<IList<string>>("CommonInfos", frames.Select(x => ToXml(x.CommonWallFrameInfo)).ToList());
            entity.Set<IList<string>>("TJoins", frames.Select(x => ToXml(x.TJoinsManger)).ToList());
            entity.Set<IList<string>>("EndSegments", frames.Select(x => ToXml(x.EndSegments)).ToList());
            entity.Set<IList<string>>("BottomPlates", frames.Select(x => ToXml(x.BottomPlateSegments)).ToList());
            entity.Set<IList<string>>("TopPlates", frames.Select(x => ToXml(x.TopPlateSegments)).ToList());
            entity.Set<IList<string>>("Studs", frames.Select(x => ToXml(x.StudSegments)).ToList());
            entity.Set<IList<string>>("AdditionalElements", frames.Select(x => ToXml(x.AdditionalElements)).ToList());
            host.SetEntity(entity);
        }

        private static Schema GetSchema()
        {
            var schema = Schema.Lookup(SchemaGuid);
            if (schema != null)
                return schema;

            var builder = new SchemaBuilder(SchemaGuid);
            builder.SetSchemaName("EvmeVikTotalFrames");
            builder.AddArrayField("Layers", typeof(string));
            builder.AddArrayField("Configurations", typeof(string));
            builder.AddArrayField("Members", typeof(string));
            builder.AddArrayField("LayerInfos", typeof(string));
            builder.AddArrayField("CommonInfos", typeof(string));
            builder.AddArrayField("TJoins", typeof(string));
            builder.AddArrayField("EndSegments", typeof(string));
            builder.AddArrayField("BottomPlates", typeof(string));
            builder.AddArrayField("TopPlates", typeof(string));
            builder.AddArrayField("Studs", typeof(string));
            builder.AddArrayField("AdditionalElements", typeof(string));
            return builder.Finish();
        }

        private static string ToXml<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The value stored for frame i; the default for frames stored without it.
        /// </summary>
        private static T FromXml<T>(IList<string> stored, int i, T defaultValue)
        {
            if (i >= stored.Count || string.IsNullOrEmpty(stored[i]))
                return defaultValue;
            using (var reader = new StringReader(stored[i]))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
