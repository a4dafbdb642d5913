/*
 * Wraps the host-datum chain built by HostDatumChainFactory in a CachedDatumProvider, so datum
 * lookups for the same document go through a cache.
 */
using EvmeVik.Repository.Data.Factory.Interfaces;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;

public class HostDatumCachedChainFactory : IFactory<IHostDatumProvider, CoBimCoreManager>
{
    public IHostDatumProvider Construct(CoBimCoreManager docH)
    {
        return new Providers.CachedDatumProvider(new HostDatumChainFactory().Construct(docH));
    }
}
