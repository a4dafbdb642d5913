using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel.Configurations;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Trimmer
{
    /// <summary>
    /// The trimmer studs of one opening: the custom joins they are framed with, and whether they
    /// come preassembled.
    /// </summary>
    public class SingleTrimmerStudManager
    {
        private double _layerWidth;
        private Document _doc;
        private FrameVectors _frameV;

        public CustomTrimmerType CustomTrimmerType { get; set; }

        public bool IsPreassembled { get; set; }

        /// <summary>
        /// Sets up the reading of the custom joins for the frame's layer width and vertical
        /// direction, in the document their types are found in.
        /// </summary>
        public void InitCustomTypeAnalyzer(double layerWidth, Document doc, FrameVectors frameV)
        {
            _layerWidth = layerWidth;
            _doc = doc;
            _frameV = frameV;
        }
    }
}
