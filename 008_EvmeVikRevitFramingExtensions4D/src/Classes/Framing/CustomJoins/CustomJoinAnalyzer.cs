using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    /// <summary>
    /// Lays out the members of a custom join: one after the other along the layout direction x
    /// (each taking its width, or its depth when turned by 90 degrees), the second member of a
    /// pair (a Side2 position) beside the first in the same place; across the wall (along the
    /// jamb, towards the exterior) by its position in a layer of the given width.
    /// </summary>
    public class CustomJoinAnalyzer
    {
        private readonly CustomConnectionBase _connection;
        private readonly double _layerWidth;
        private readonly Document _doc;

        public CustomJoinAnalyzer(CustomConnectionBase connection, WallFramingManager wallFramingManager)
            : this(connection, wallFramingManager.Frame.GetCurrentLayerWidth(), wallFramingManager.FrameHost.Document)
        {
        }

        public CustomJoinAnalyzer(CustomConnectionBase connection, double layerWidth, Document doc)
        {
            _connection = connection;
            _layerWidth = layerWidth;
            _doc = doc;
        }

        /// <summary>
        /// From the members towards the axis of the connection: out of the wall at a frame end,
        /// towards the connector wall at a T join. Set by the last analysis.
        /// </summary>
        public XYZ ExternalToConnectionAxis { get; private set; }

        /// <summary>
        /// The members of a frame end, x pointing into the wall from the origin. wallEnd is the
        /// end of the host wall (0 start, 1 end) the frame end stands at.
        /// </summary>
        public List<CustomJoinAnalyzedItem> AnalyzeEnd(XYZ origin, XYZ xDir, XYZ jamb, int wallEnd)
        {
            ExternalToConnectionAxis = xDir.Negate();
            return Analyze(xDir, jamb, 0);
        }

        /// <summary>
        /// The members of a T join, laid along the wall over the split offset (the connector
        /// wall's core) from the origin; members shorter in all than the offset are centred on it.
        /// fv points from this wall towards the connector wall.
        /// </summary>
        public List<CustomJoinAnalyzedItem> AnalyzeT(XYZ origin, XYZ alongWall, XYZ jamb, XYZ fv, double splitOffset)
        {
            ExternalToConnectionAxis = fv;
            return Analyze(alongWall, jamb, splitOffset);
        }

        private List<CustomJoinAnalyzedItem> Analyze(XYZ xDir, XYZ jamb, double span)
        {
            var laidOut = new List<Tuple<CustomJoinItemWithType, double, double>>();
            double cursor = 0;
            double slotStart = 0;
            foreach (var item in _connection?.Definition?.Items ?? new List<CustomJoinItemWithType>())
            {
                var definition = item.JoinItemDefinition;
                double along = definition.Rotate90 ? item.TypeDefinition.Depth : item.TypeDefinition.Width;
                double across = definition.Rotate90 ? item.TypeDefinition.Width : item.TypeDefinition.Depth;
                double x;
                if (definition.Possition == JoinItemPossition.ConnectedLayerOppositeSideCenter)
                {
                    // On the other side of the origin, the layout itself goes on unmoved.
                    x = -along / 2;
                }
                else
                {
                    if (!IsSecondOfPair(definition.Possition))
                    {
                        slotStart = cursor;
                        cursor += along;
                    }

                    x = slotStart + along / 2;
                }

                laidOut.Add(Tuple.Create(item, x, GetAcrossOffset(definition, across)));
            }

            double shift = Math.Max(0, (span - cursor) / 2);
            return laidOut
                .Select(x => new { Item = x, Symbol = x.Item1.TypeDefinition.GetFramingSymbol(_doc, _layerWidth) })
                .Where(x => x.Symbol != null)
                .Select(x => new CustomJoinAnalyzedItem(x.Item.Item1, new CustomJoinItemSymbol(x.Symbol),
                    xDir * (x.Item.Item2 + shift), jamb * x.Item.Item3))
                .ToList();
        }

        internal static bool IsSecondOfPair(JoinItemPossition position)
        {
            return position == JoinItemPossition.CenterSide2 || position == JoinItemPossition.ExternalSide2 ||
                   position == JoinItemPossition.InternalSide2;
        }

        /// <summary>
        /// The move across the wall towards the exterior: flush with the external or internal
        /// face, or beside the centre line (side 1 outside it, side 2 inside). A turned member in
        /// the standard place follows its rotated position: the automatic ones and the opposite
        /// side of the connected wall sit on the internal face, outside near the connected wall on
        /// the external face.
        /// </summary>
        private double GetAcrossOffset(CustomJoinItem definition, double across)
        {
            double toFace = Math.Max(0, (_layerWidth - across) / 2);
            switch (definition.Possition)
            {
                case JoinItemPossition.ExternalSide1:
                case JoinItemPossition.ExternalSide2:
                    return toFace;
                case JoinItemPossition.InternalSide1:
                case JoinItemPossition.InternalSide2:
                    return -toFace;
                case JoinItemPossition.CenterSide1:
                    return across / 2;
                case JoinItemPossition.CenterSide2:
                    return -across / 2;
                case JoinItemPossition.Standart when definition.Rotate90:
                    switch (definition.RotatedPosition)
                    {
                        case JoinItemRotatedPositionType.OutsideNearConnectedWall:
                            return toFace;
                        case JoinItemRotatedPositionType.CenterExternal:
                            return across / 2;
                        case JoinItemRotatedPositionType.CenterInternal:
                            return -across / 2;
                        default:
                            return -toFace;
                    }
                default:
                    return 0;
            }
        }
    }
}
