/*
 * Reads an opening instance's transform to get its orientation: BasisX is the width direction,
 * BasisY the height direction, and the negated BasisZ is the direction in which depth is measured.
 * The depth offsets in the boundary points calculation move along that reversed Z axis. Returns
 * null when the element is not a FamilyInstance or reading fails.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;
using Autodesk.Revit.DB;
using System;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData
{
    public class OpeningWhProvider : IOpeningWhProvider
    {
        private CoBimCoreManager _docH;

        public OpeningWhProvider(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public MepCurveWHVectors Provide(ElementPair item)
        {
            MepCurveWHVectors whVectors = null;
            try
            {
                FamilyInstance opening = item.oElement as FamilyInstance;
                if (opening != null)
                {
                    XYZ center = opening.GetLocationPointPoint();
                    Transform openingTransform = opening.GetTransform();

                    whVectors = new MepCurveWHVectors()
                    {
                        WidthVector = openingTransform.BasisX,
                        HeigthVector = openingTransform.BasisY,
                        BasisVector = openingTransform.BasisZ.Negate()
                    };

                }

            }
            catch (Exception ex) { }
            return whVectors;
        }
    }
}
