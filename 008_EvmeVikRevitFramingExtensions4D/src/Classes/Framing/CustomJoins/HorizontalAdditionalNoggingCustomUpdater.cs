using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Geometry;
using EvmeVik.Revit.Extentions.Calculate.Intersections;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Profile;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VerticalHoles;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    /// <summary>
    /// Builds the members of an additional element's block along its insert line, between the
    /// start and the end member.
    /// </summary>
    public class HorizontalAdditionalNoggingCustomUpdater
    {
        private readonly WallFramingManager _frameManager;
        private readonly Document _doc;
        private readonly NoggingSettings _settings;
        private readonly Level _level;
        private readonly List<OrientedXYZBox> _openingBoxes;

        public HorizontalAdditionalNoggingCustomUpdater(WallFramingManager frameManager, Document doc, NoggingSettings settings, Level level,
            List<OrientedXYZBox> openingBoxes, FamilyInstance endBeam, FamilyInstance startBeam)
        {
            _frameManager = frameManager;
            _doc = doc;
            _settings = settings;
            _level = level;
            _openingBoxes = openingBoxes;
        }

        /// <summary>
        /// Gives an element not framed yet its created segment along the insert line and, with
        /// addToFrame, makes it one of the frame's additional elements.
        /// </summary>
        public static void InitAdditionalIfEmpty(AdditionalElementCreateData element, Line insertLine, TotalFrame frame, bool addToFrame)
        {
            if (element.CreatedSegment == null)
                element.CreatedSegment = new FrameSegment();
            if (element.CreatedSegment.ProfileCurve == null)
                element.CreatedSegment.ProfileCurve = new ProfileCurve(insertLine);
            if (addToFrame && !frame.AdditionalElements.Contains(element))
                frame.AdditionalElements.Add(element);
        }

        /// <summary>
        /// Lays the block's members centred on the insert line, one after the other up the frame
        /// and across the layer by their places; the slots' members are moved and retyped, or
        /// created. A member crossing an opening is not placed, and its slot's member is deleted.
        /// </summary>
        public void CreateUpdate(AdditionalElementCreateData current, AdditionalElementCreateData main, Line insertLine)
        {
            var frame = _frameManager.Frame;
            var vectors = frame.CommonWallFrameInfo.FrameV;
            var block = _settings.Block.Block;
            var depth = new CustomJoinDimensionAnalyzer(block, frame.GetCurrentLayerWidth(), _doc).GetCustomDimension(vectors.BottomToTop, vectors.Normal);
            var items = new CustomJoinAnalyzer(block, frame.GetCurrentLayerWidth(), _doc)
                .AnalyzeT(insertLine.GetEndPoint(0), vectors.BottomToTop, vectors.Normal, vectors.BottomToTop, 0);
            var slots = current.CreatedSegment.ProfileCurve.BeamUniqueIds;
            for (int i = 0; i < items.Count && i < slots.Count; i++)
            {
                var move = items[i].TranslationFromZeroXAxis - vectors.BottomToTop * (depth / 2) + items[i].TranslationFromXAxisToYAxis;
                var line = Line.CreateBound(insertLine.GetEndPoint(0) + move, insertLine.GetEndPoint(1) + move);
                var existing = _doc.GetElement(slots[i]) as FamilyInstance;
                var symbol = items[i].Symbol.Symbol;
                if (OrientedXyzBoxUtils.IsLineIntersectingBoxes(line, _openingBoxes, false))
                {
                    if (existing != null)
                        _doc.Delete(existing.Id);
                    slots[i] = "";
                }
                else if (existing != null)
                {
                    existing.SetLocationCurveCurveIfCurvesDiffers(line);
                    if (existing.GetTypeId() != symbol.Id)
                        existing.ChangeTypeId(symbol.Id);
                }
                else
                {
                    if (!symbol.IsActive)
                        symbol.Activate();
                    var beam = _doc.Create.NewFamilyInstance(line, symbol, _level, StructuralType.Beam);
                    slots[i] = beam.UniqueId;
                    frame.FrameBeamIds.Add(beam.Id);
                }
            }

            current.CreatedSegment.BeamIds = current.CreatedSegment.ProfileCurve.GetAllBeams(_doc).Select(x => x.Id).ToList();
        }
    }
}
