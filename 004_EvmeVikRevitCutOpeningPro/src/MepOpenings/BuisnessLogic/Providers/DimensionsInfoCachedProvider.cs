/*
 * Caches DimensionsInfo per cutting element, keyed by UniqueGuidByLinkInstance, and passes misses
 * to a DimensionsInfoProvider built with the same CoBimCoreManager. The ElementPair overload
 * forwards to the CuttingElement overload. Both overloads catch exceptions and return null instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.Architecture;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Dimensions;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.DimensionsInfoProviders;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
    public class DimensionsInfoCachedProvider : IDimensionsInfoProvider
    {
        private DimensionsInfoProvider _provider;
        private CoBimCoreManager _coCore;

        private Dictionary<string, DimensionsInfo> _cached =
            new Dictionary<string, DimensionsInfo>();
        public DimensionsInfoCachedProvider(CoBimCoreManager coCore)
        {
            _coCore = coCore;
            _provider = new DimensionsInfoProvider(coCore);
        }

        public DimensionsInfo Provide(ElementPair item)
        {
            DimensionsInfo info = null;
            try
            {
                // A null pair gives a null cutting element, and the overload below returns null
                // for it.
                info = Provide(item?.CuttingElement);
            }
            catch (Exception e)
            {
            }

            return info;
        }

        public DimensionsInfo Provide(CuttingElement ce)
        {
            DimensionsInfo info = null;

            try
            {
                if (ce != null)
                {
                    if (_cached.ContainsKey(ce.UniqueGuidByLinkInstance) && _cached[ce.UniqueGuidByLinkInstance] != null)
                    {
                        info =   _cached[ce.UniqueGuidByLinkInstance];
                    }
                    
                    // Reached both on a missing key and on a stored null, so null results are
                    // computed again each time.
                    if (info == null)
                    {
                        info = _provider?.Provide(ce);
                        // A null result is still stored under the key; it is overwritten by the
                        // next successful lookup.
                        _cached[ce.UniqueGuidByLinkInstance] = info;
                    }

                }
            }
            catch (Exception e)
            {
            }

            return info;
        }
    }
}
