using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>
    /// Writes into the Mark of a frame's join studs what they were framed as, so schedules and
    /// tags tell T join studs from frame end studs.
    /// </summary>
    public class FrameMarker
    {
        private readonly Document _doc;

        public FrameMarker(Document doc)
        {
            _doc = doc;
        }

        public void SetTJoinsMarks(TotalFrame frame)
        {
            foreach (var tJoin in frame.TJoinsManger.TJoins)
                SetMarks(tJoin.StudUniqueIds, StudType.TJoinStud);
        }

        /// <summary>
        /// The left end's studs are start segment studs, the right end's end segment studs.
        /// </summary>
        public void SetFrameSideSegmentsMarks(TotalFrame frame)
        {
            SetMarks(frame.GetLeftEndFrameSegment().StudUniqueIds, StudType.WallStartSegmentStud);
            SetMarks(frame.GetRightEndFrameSegment().StudUniqueIds, StudType.WallEndSegmentStud);
        }

        private void SetMarks(IEnumerable<string> studUniqueIds, StudType studType)
        {
            foreach (var uniqueId in studUniqueIds)
                _doc.GetElement(uniqueId)?.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.Set(studType.ToString());
        }
    }
}
