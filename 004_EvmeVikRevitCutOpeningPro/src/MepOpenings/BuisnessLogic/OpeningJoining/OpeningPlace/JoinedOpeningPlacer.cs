/*
 * Places the family instance for a joined opening on a host face and sizes it. Provide creates the
 * instance in the current project document from the insertion data's face reference, point,
 * left-to-right direction and family symbol. It then writes the boundary's H and W into the h and
 * b parameters.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;
using EvmeVik.GeometryAnalyzer.Enums;
using EvmeVik.GeometryAnalyzer.Interfaces;
using EvmeVik.GlobalConstants;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.Models.BimEntity;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.OpeningUtils;
using EvmeVik.Utilities;
using Ac.Products.Mistake.Extentions;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.OpeningPlace
{
    public class JoinedOpeningPlacer : IValueProvider<JoinOpeningInsertionData, FamilyInstance>
    {
        private CoBimCoreManager _docH;

        public JoinedOpeningPlacer(CoBimCoreManager docH)
        {
            _docH = docH;
        }

        public FamilyInstance Provide(JoinOpeningInsertionData insertionData)
        {
            FamilyInstance newOpening = null;
            try
            {
                var instV = insertionData.Boundary.LeftToRightV;
                var instPoint = insertionData.Point;
                var faceReference = insertionData.FaceReference;

                // When the host sits in a linked model, the face reference from the link is
                // converted with the Revit API's CreateLinkReference into a reference the host
                // document can use.
                if (insertionData.Host.DocInst != null)
                {
                    faceReference = faceReference.CreateLinkReference(insertionData.Host.DocInst as RevitLinkInstance);
                }

                newOpening = EvmeVik.ElementUtils.CreateElementUtils.CreateFamilyInstanceUtils.NewFamilyInstance
                    (
                        _docH.DocH.CurrentProjectDocument,
                        faceReference,
                        instPoint,
                        instV,
                        insertionData.FS
                    );

                if (newOpening != null)
                {
                    EvmeVik.ElementUtils.ParameterUtilsAc.SetParameterValue(newOpening, GlobalParametersOpenings.h_ParameterName, insertionData.Boundary.H);
                    EvmeVik.ElementUtils.ParameterUtilsAc.SetParameterValue(newOpening, GlobalParametersOpenings.b_ParameterName, insertionData.Boundary.W);

                    // Regenerating makes the new sizes take effect in the model before callers
                    // read the instance's geometry or parameters.
                    _docH.DocH.RegenerateDocument();
                }
            }
            catch
            {
            }
            // Any exception is caught. The result is null if creation failed, or the created
            // instance even if setting the sizes failed.
            return newOpening;
        }
    }
}
