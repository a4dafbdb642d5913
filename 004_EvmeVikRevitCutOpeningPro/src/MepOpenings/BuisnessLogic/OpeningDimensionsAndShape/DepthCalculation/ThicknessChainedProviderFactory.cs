/*
 * Builds the chain that picks how the opening depth is computed. A beam partly cutting a
 * non-framing host uses the section-based depth. A structural framing host uses the thickness
 * stored in the insertion data. A wall, arc wall or floor/ceiling/roof host uses the thickness
 * stored in the host datum. Anything else falls to EmptyHostThicknessDepthProvider, which returns
 * 0.
 */
using EvmeVik.Common.ChainedRules.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Extensions;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertionCalculation.Providers.HostObjectInsertionCalculation;
using EvmeVik.Repository.Data.Factory.Interfaces;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningDimensionsAndShape.DepthCalculation;

public class ThicknessChainedProviderFactory : IFactory<IValueProvider<OpeningCreationData, double>>
{
    public IValueProvider<OpeningCreationData, double> Construct()
    {
        return new ChainValueProvider<OpeningCreationData, double>()
        {
            Predicate = x =>
            {
                return IsSimpleWallAndCuttingElementIsBeamAndNotFullIntersection(x);
            },
            ValueProvider = new ForStructuralInWallIfNotFullDepthProvider(),
            NextValueProvider = new ChainValueProvider<OpeningCreationData, double>()
            {
                Predicate = x => 
                {
                    return IsStructuralFraming(x);
                },
                ValueProvider = new StructuralHostThicknessDepthProvider(),
                NextValueProvider = new ChainValueProvider<OpeningCreationData, double>()
                {
                    Predicate = x =>
                    {
                        return IsWallFloorCeilingRoof(x);
                    },
                    ValueProvider = new HostThicknessDepthProvider(),
                    NextValueProvider = new EmptyHostThicknessDepthProvider()
                }
            }
        };
    }

    /// <summary>
    /// True only for a non-framing host whose intersection is not full and whose cutting element is
    /// a beam with height and width vectors, an intersection point and an insertion face normal.
    /// The conditions short-circuit in order, so later ones are not evaluated once one fails.
    /// </summary>
    internal static bool IsSimpleWallAndCuttingElementIsBeamAndNotFullIntersection(OpeningCreationData arg)
    {
        bool isProperData = !IsStructuralFraming(arg) 
            && !arg.InsertionData.FullIntersection 
            && arg.Pair.CuttingElement.ElementCategory == Enums.ElementCategory.Beams
            && arg.Pair.HeightVector != null
            && arg.Pair.WidthVector != null
            && arg.InsertionData.IntersectionPoint != null
            && arg.InsertionData.InsertionFace.GetNormal() != null;

        if(isProperData)
        {
            var lc = arg.Pair.CuttingElement.LC.Clone();
            bool isIntIntersectionPointOnLC = lc.IsOnCurve(arg.InsertionData.IntersectionPoint, 0.001);
            bool isIntOppositeIntersectionPointOnLC = lc.IsOnCurve(arg.InsertionData.IntersectionOppositePoint, 0.001);
            // When both intersection points lie on the beam's location curve (tolerance 0.001),
            // the axis crosses both faces. The pair is then left to the later links, which use the
            // full host thickness.
            if(isIntIntersectionPointOnLC && isIntOppositeIntersectionPointOnLC)
            {
                isProperData = false;
            }
        }

        return isProperData;
    }

    internal static bool IsStructuralFraming(OpeningCreationData arg)
    {
        return StructuralFramingInsertionDataProvider.IsStructuralFraming(arg.Pair);
    }

    /// <summary>
    /// The host types listed here match the host-datum chain that stores "HostThickness", which
    /// HostThicknessDepthProvider reads.
    /// </summary>
    bool IsWallFloorCeilingRoof(OpeningCreationData arg)
    {
        return SimpleFloorCeilingRoofInsertionDataProvider.IsSimpleFloorCeilingRoof(arg.Pair)
            || ArcWallInsertionDataProvider.IsArcWall(arg.Pair)
            || SimpleWallInsertionDataProvider.IsSimpleWall(arg.Pair);
    }
}
