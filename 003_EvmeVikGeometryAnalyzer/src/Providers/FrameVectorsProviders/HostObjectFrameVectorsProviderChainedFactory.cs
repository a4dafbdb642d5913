using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.GeometryAnalyzer.ValueObjects;

namespace EvmeVik.GeometryAnalyzer.Providers.FrameVectorsProviders
{
    /// <summary>
    /// Builds the provider of a host's frame vectors: a wall's from its location line and
    /// orientation, a floor's, ceiling's or roof's facing up.
    /// </summary>
    public class HostObjectFrameVectorsProviderChainedFactory
    {
        public IValueProvider<Element, FrameVectorBase> Construct()
        {
            return new HostObjectFrameVectorsProvider();
        }
    }
}
