/*
 * Holds an insulation value, an opening shape and a Revit document together so they can travel as
 * one argument; OpeningShape is a field that starts as Rectangle, and the parameterless
 * constructor leaves it that way.
 */
using EvmeVik.Revit.CutOpeningPro.Enums;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.DTOs
{
    public class DoubleOpeningShapeDocument
    {
        public double Insulation { get; set; }
        public OpeningShape OpeningShape = OpeningShape.Rectangle;
        public Document Doc { get; set; }
        public DoubleOpeningShapeDocument()
        {

        }
        public DoubleOpeningShapeDocument(double insulation, OpeningShape openingShape, Document doc)
        {
            Insulation = insulation;
            OpeningShape = openingShape;
            Doc = doc;
        }
    }
}
