using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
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
            for (int i = 0; i < layers.Count; i++)
            {
                frames.Add(new TotalFrame
                {
                    LayerType = (FrameLayerType)Enum.Parse(typeof(FrameLayerType), layers[i]),
                    ConfigurationName = i < configurations.Count ? configurations[i] : "",
                    FrameBeamIds = i < members.Count
                        ? members[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new ElementId(int.Parse(x))).ToList()
                        : new List<ElementId>(),
                });
            }
            return frames;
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
            return builder.Finish();
        }
    }
}
