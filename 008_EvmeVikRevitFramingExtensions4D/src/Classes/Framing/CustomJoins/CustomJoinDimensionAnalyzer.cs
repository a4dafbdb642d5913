using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    /// <summary>
    /// The size of a custom join's block along its layout.
    /// </summary>
    public class CustomJoinDimensionAnalyzer
    {
        private readonly CustomConnectionBase _connection;

        public CustomJoinDimensionAnalyzer(CustomConnectionBase connection, double layerWidth, Document doc)
        {
            _connection = connection;
        }

        /// <summary>
        /// How deep the block is along layoutDirection, its members laid one after the other
        /// (across the layer along jamb): the sum of their widths (depths when turned), the second
        /// member of a pair beside the first. 0 for no block.
        /// </summary>
        public double GetCustomDimension(XYZ layoutDirection, XYZ jamb)
        {
            double dimension = 0;
            foreach (var item in _connection?.Definition?.Items ?? new System.Collections.Generic.List<CustomJoinItemWithType>())
            {
                var definition = item.JoinItemDefinition;
                if (CustomJoinAnalyzer.IsSecondOfPair(definition.Possition) || definition.Possition == JoinItemPossition.ConnectedLayerOppositeSideCenter)
                    continue;
                dimension += definition.Rotate90 ? item.TypeDefinition.Depth : item.TypeDefinition.Width;
            }

            return dimension;
        }
    }
}
