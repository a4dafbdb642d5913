/*
 * Builds an opening processor chain with a single link whose processor joins openings grouped by
 * host and offset. Boundary points for the pre-join outline come from a points provider built on
 * width and height data, and the joiner comes from its own factory bound to the same document
 * manager.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Grouping;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.OpeningBoundary.PreJoinOutlineSearch;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Join;
using EvmeVik.Repository.Data.Factory.Interfaces;
using System.Linq;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain
{
    public class OpeningAutoJoinChainFactoryByOffset : IFactory<IOpeningProcessorChain, CoBimCoreManager>
    {
        public IOpeningProcessorChain Construct(CoBimCoreManager docH)
        {
            return new OpeningProcessorChain(
                (pairs) => {
                    // The condition is false only for an empty pair list.
                    return pairs.Any();
                },
                new OpeningJoinProcessor(
                    docH,
                    new OpeningGroupingByHostAndOffsetProvider(),
                    new PreJoinOutlineProvider(new OpeningBoundaryPointsProvider(docH,
                        new OpeningWhProvider(docH))),
                    new OpeningsJoinerFactory(docH).Construct()
                    )
                );
        }
    }
}
