using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.SplitExtentions.Enums;
using EvmeVik.SplitExtentions.Models;
using EvmeVik.SplitExtentions.Persistance.Providers;

namespace EvmeVik.SplitExtentions
{
    /// <summary>
    /// The points a part is divided at, by the spacing chosen.
    /// </summary>
    public class DivideProvider
    {
        private readonly UIDocument _uiDocument;

        public DivideProvider(UIDocument uiDocument)
        {
            _uiDocument = uiDocument;
        }

        /// <summary>
        /// The split points of the part for the spacing (around inserts: both sides of each
        /// insert), with the additional points given, in order along the part.
        /// </summary>
        public List<XYZ> GetSplitPoints(ElementInfo elementInfo, UIDocument uiDocument, SpacingType spacingType,
            IEnumerable<XYZ> additionalPoints, SplitSettings settings)
        {
            Document document = (uiDocument ?? _uiDocument).Document;
            var points = new List<XYZ>();
            switch (spacingType)
            {
                case SpacingType.AroundInserts:
                    points.AddRange(new ElementSplitPointsProvider(document).ProvideAroundInsertsWithSideNames(elementInfo).Item1);
                    break;
            }
            if (additionalPoints != null)
                points.AddRange(additionalPoints);
            XYZ direction = elementInfo.ProfileCurveDirection;
            return points.OrderBy(p => p.DotProduct(direction)).ToList();
        }
    }
}
