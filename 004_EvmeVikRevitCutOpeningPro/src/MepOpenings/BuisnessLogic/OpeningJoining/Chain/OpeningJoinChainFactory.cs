/*
 * Builds a one-link opening processor chain whose processor joins openings grouped by host alone;
 * every other argument matches the offset-based chain factory. Each Construct call creates new
 * grouping, outline, boundary-point and joiner instances bound to the given document manager.
 */
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.PreJoinOutlineSearch;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Join;
using EvmeVik.Repository.Data.Factory.Interfaces;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain
{
    public class OpeningJoinChainFactory : IFactory<IOpeningProcessorChain, CoBimCoreManager>
    {
        public IOpeningProcessorChain Construct(CoBimCoreManager docH)
        {
            return new OpeningProcessorChain(
                            (pairs) => {
                                // True for any non-empty pair list; an empty list makes the
                                // condition false.
                                return pairs.Any();
                            },
                            new OpeningJoinProcessor(
                                docH, 
                                new OpeningGroupingByHostProvider(),
                                new PreJoinOutlineProvider(new OpeningBoundaryPointsProvider(docH,
                                    new OpeningWhProvider(docH))),
                                new OpeningsJoinerFactory(docH).Construct()
                                )
                            );
        }
    }
}
